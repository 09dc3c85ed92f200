using UnityEngine;

/// <summary>
/// Dit script manipuleert de Animator-component en veranderd daarmee de Animator State Transition.
/// IReceiver Interface reageert op Touch. 
/// </summary>

public class Lamp : MonoBehaviour, IReceiver {
	
	/// <summary>
	/// The lamp starts off, so the first tap sends LampOn.
	/// </summary>
	private bool lighted = false;
	private Animator animator;

	
	
	void Start()
	{
		animator = GetComponent<Animator>();
	}
	

	void Toggle()
	{
		lighted = !lighted;
		// The trigger names must match transitions in the Animator controller. Each tap flips the
		// state and fires the matching trigger.
		animator.SetTrigger(lighted ? "LampOn" : "LampOff");
	}

  public void OnReceiveMessage(GameObject sender, string message, float[] param)
    {
        // Only TouchHit toggles the lamp; every other message is ignored.
        if (message == "TouchHit")
        {
			Toggle();
		}
    }	
}
