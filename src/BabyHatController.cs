/*
 * Picks a hat for each instance from the active scenario's sprite set and shows it on four
 * SpriteRenderers. hatID and the counters are static and shared by all instances. The first Start
 * seeds hatID from 0 to 4, each hat given out advances it, and per-scenario counters cap how many
 * instances get a hat.
 */
using UnityEngine;

public class BabyHatController : MonoBehaviour 
{
	//Farmer
	[SerializeField]
	private Sprite[] hatbacks;
	[SerializeField]
	private Sprite[] hatFronts;
	[SerializeField]
	private Sprite[] hatFrontBacks;
	[SerializeField]
	private Sprite[] hatFrontFronts;
	//Western
	[SerializeField]
	private Sprite[] westernHatBacks;
	[SerializeField]
	private Sprite[] westernHatFronts;
	[SerializeField]
	private Sprite[] westernHatFrontBacks;
	[SerializeField]
	private Sprite[] westernHatFrontFronts;
	//Pirate
	[SerializeField]
	private Sprite[] pirateHatFronts;
	[SerializeField]
	private Sprite[] pirateHatBacks;
	[SerializeField]
	private Sprite[] pirateHatFrontBacks;
	[SerializeField]
	private Sprite[] pirateHatFrontFronts;
	
	static int piratehatscount = 0;
	static int westernhatscount;
	static int farmhatscount;
	static int hatID;
    public static bool init;
	
	[SerializeField]
	private Transform hat_back;
	[SerializeField]
	private Transform hat_front;
	[SerializeField]
	private Transform hatfront_back;
	[SerializeField]
	private Transform hatfront_front;
    
	public Sprite[] hatSprites = new Sprite[4];
	
	void Start () 
	{
        
        // init is not cleared in this class, so later instances keep the shared counts.
        if (!init)
        {
            piratehatscount = 0;
            westernhatscount = 0;
            farmhatscount = 0;
            hatID = UnityEngine.Random.Range(0, 5);
        }
        init = true;
		switch(WorldCreator.activeScenario)
		{
			case 0:
                int index;
                // Integer Random.Range excludes its maximum, so this bound is always 1 and only
                // one farm hat is handed out.
                if (farmhatscount < UnityEngine.Random.Range(1,2))
                {
                    // One index serves all four arrays, so they need matching order and at least
                    // hatbacks' length. Example: hatID 3 with 2 sprites gives index 1, and the
                    // next hat gets 0.
                    index = hatID % hatbacks.Length;
					hatSprites[0] = hatbacks[index];
					hatSprites[1] = hatFronts[index];
					hatSprites[2] = hatFrontBacks[index];
					hatSprites[3] = hatFrontFronts[index];
					farmhatscount ++;
					hatID ++;
                }
				
				break;
				
			case 1:
				// Range(1,3) gives 1 or 2, so once one pirate hat is out, each later instance gets
				// one with even odds, up to two.
				if(piratehatscount < UnityEngine.Random.Range(1,3))
				{
					index = hatID % pirateHatBacks.Length;
					hatSprites[0] = pirateHatBacks[index];
					hatSprites[1] = pirateHatFronts[index];
					hatSprites[2] = pirateHatFrontBacks[index];
					hatSprites[3] = pirateHatFrontFronts[index];
					piratehatscount ++;
					hatID ++;
				}
				
				break;
				
			case 2:
				if(westernhatscount < UnityEngine.Random.Range(1,3))
				{
					index = hatID % westernHatBacks.Length;
					hatSprites[0] = westernHatBacks[index];
					hatSprites[1] = westernHatFronts[index];
					hatSprites[2] = westernHatFrontBacks[index];
					hatSprites[3] = westernHatFrontFronts[index];
					westernhatscount ++;
					hatID ++;
				}

				break;
			
		}
		
		// Runs even when no hat was chosen or the scenario is outside 0–2, showing whatever
		// hatSprites already holds.
		hat_back.GetComponent<SpriteRenderer>().sprite = hatSprites[0];
		hat_front.GetComponent<SpriteRenderer>().sprite = hatSprites[1];
		
		hatfront_back.GetComponent<SpriteRenderer>().sprite = hatSprites[2];
		hatfront_front.GetComponent<SpriteRenderer>().sprite = hatSprites[3];
        	
	}
}
