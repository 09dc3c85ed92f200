using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;

/// <summary>
/// Delivers touch messages to the IReceiver components of scene objects, finds the AR effector
/// above an object, and keeps the mark that the scene stands as the last reset left it.
/// </summary>
public static class Util {
    /// <summary>
    /// Set by SceneController.Reset; cleared by any message to an object that is not a reset object.
    /// </summary>
    internal static bool resetted = false;

    public static bool IsResetted() {
        return resetted;
    }

    public static void SendMessage(GameObject sender, GameObject target, string msg) {
        if (!target.GetComponent<ResetScene>()) {
            resetted = false;
        }
        foreach (IReceiver receiver in target.GetComponents<IReceiver>()) {
            receiver.OnReceiveMessage(sender, msg, null);
        }
    }

    public static AREffectEffector SearchParentEffector(Transform t) {
        return t.GetComponentInParent<AREffectEffector>();
    }
}
