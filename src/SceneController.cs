using UnityEngine;

public class SceneController : MonoBehaviour {
    /// <summary>
    /// Builds a fresh world of the active theme (a random one while none was chosen) and marks the
    /// scene as reset.
    /// </summary>
    public void Reset() {
        WorldCreator.Instance.CreateRandomWorld(WorldCreator.activeScenario);
        Util.resetted = true;
    }
}
