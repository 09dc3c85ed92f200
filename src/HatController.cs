/*
 * Gives some sheep a hat and keeps its sprites matched to the sheep's orientation. At Start, for
 * the active scenario (0 farm, 1 pirate, 2 western), the sheep gets a hat only while the static
 * count of hats is under a threshold drawn again for each sheep. The shared hatID steps through
 * the male or female range of that scenario's sprite arrays, and the five sprites of the chosen
 * hat are copied into hatSprites. LateUpdate reads hatOrientation from the DummySheepVR seven
 * parents up and swaps the back and front sprites when the rounded value changes.
 */
using UnityEngine;

public class HatController : MonoBehaviour
{

	[SerializeField]
	private GameObject femEyes;

	[SerializeField]
	private int Farm_lastMaleHatIndex;
	
	[SerializeField]
	private Sprite[] hatbacks;

	[SerializeField]
	private Sprite[] hatFronts;
	
	[SerializeField]
	private Sprite[] hatUpBacks;

	[SerializeField]
	private Sprite[] hatUpFronts;

	[SerializeField]
	private Sprite[] hatFrontFronts;

	[SerializeField]
	private int Western_lastMaleHatIndex;
	
	[SerializeField]
	private Sprite[] westernHatBacks;
	
	[SerializeField]
	private Sprite[] westernHatFronts;
	
	[SerializeField]
	private Sprite[] westernHatUpBacks;
	
	[SerializeField]
	private Sprite[] westernHatUpFronts;
	
	[SerializeField]
	private Sprite[] westernHatFrontFronts;

	
	[SerializeField]
	private int Pirate_lastMaleHatIndex;
	
	[SerializeField]
	private Sprite[] pirateHatFronts;
	
	[SerializeField]
	private Sprite[] pirateHatBacks;
	
	[SerializeField]
	private Sprite[] pirateHatUpBacks;
	
	[SerializeField]
	private Sprite[] pirateHatUpFronts;

	[SerializeField]
	private Sprite[] pirateHatFrontFronts;



	[HideInInspector]
	public Vector2 hatOrientation;
	private Vector2 mCurrentHatOrientation;

	/// <summary>
	/// Shared by every hat; only a Start that finds init false resets the counts and draws hatID
	/// from 0 to 4.
	/// </summary>
	private static int westernhatscount = 0, farmhatscount = 0;
	private static int hatID = 0;
	private static int piratehatscount = 0;
	public static bool init = false;
	private Transform hat_back, hat_front;
	private bool male = true;

	/// <summary>
	/// Slots 0 and 1 are back and front for orientation 0, slots 2 and 3 for orientation 1, and
	/// slot 4 is the back sprite for orientation 2, which has no front.
	/// </summary>
	public Sprite[] hatSprites = new Sprite[5];
	
	public void  SetHatOrientation(int newOrientation)
	{
		// Values other than 0, 1 and 2 leave both sprites unchanged.
		switch(newOrientation)
		{
		case 0:
			hat_back.GetComponent <SpriteRenderer> ().sprite = hatSprites[0];
			hat_front.GetComponent <SpriteRenderer> ().sprite = hatSprites[1];
			break;
		case 1:
			hat_back.GetComponent <SpriteRenderer> ().sprite = hatSprites[2];
			hat_front.GetComponent <SpriteRenderer> ().sprite = hatSprites[3];
			break;
		case 2:
			hat_back.GetComponent <SpriteRenderer> ().sprite = hatSprites[4];
			hat_front.GetComponent <SpriteRenderer> ().sprite = null;
			break;
		}
	}
	
	void LateUpdate()
	{
		// This lookup needs the DummySheepVR to sit exactly seven parents up.
		hatOrientation = transform.parent.parent.parent.parent.parent.parent.parent.GetComponent <DummySheepVR> ().hatOrientation;

		Vector2 targetHatOrientation = new Vector2(Mathf.Round (hatOrientation.x), Mathf.Round (hatOrientation.y));
		if(targetHatOrientation != mCurrentHatOrientation)
		{
			mCurrentHatOrientation = targetHatOrientation;
			// ID is x + 2y: (1, 0) gives 1 and (0, 1) gives 2, while (1, 1) gives 3, which matches
			// no case.
			int hatOrientationID = (int)(mCurrentHatOrientation.x) + 2 * (int)mCurrentHatOrientation.y;
			SetHatOrientation(hatOrientationID);
		}
	}

	void Start ()
	{
		male = !femEyes.activeSelf;

		if(!init)
		{
			piratehatscount = 0;
			westernhatscount = 0;
			farmhatscount = 0;
			hatID = UnityEngine.Random.Range (0, 5);
		}
		init = true;
		hat_back = transform.FindChild ("hat_back_sprite");
		hat_front = transform.FindChild ("hat_front_sprite");
		
		switch(WorldCreator.activeScenario){
		case 0:
			int id; //Farm
			// The integer Random.Range(2, 4) gives 2 or 3, so the farm stops handing out hats
			// after two or three; pirate and western draw 3 or 4.
			if(farmhatscount < Random.Range (2,4))
			{
				if(male)
				{
					// Male ids run from 1 to Farm_lastMaleHatIndex; with that index 4 and hatID 6,
					// 6 % 4 + 1 = 3.
					id = (hatID % Farm_lastMaleHatIndex)+1;
				}
				else
				{
					// Female ids run from Farm_lastMaleHatIndex + 1 to the last index; with length
					// 8, index 4 and hatID 6, 6 % 3 + 5 = 5.
					id = (hatID % (hatbacks.Length - (Farm_lastMaleHatIndex+1))) + (Farm_lastMaleHatIndex+1);
				}

				hatSprites[0] = hatbacks[id];
				hatSprites[1] = hatFronts[id];
				hatSprites[2] = hatUpBacks[id];
				hatSprites[3] = hatUpFronts[id];
				hatSprites[4] = hatFrontFronts[id];
				hat_back.gameObject.SetActive (true);
				hat_front.gameObject.SetActive (true);
				farmhatscount ++;
				hatID ++;
			}
			break;
		case 1: //Pirate
			if(piratehatscount < Random.Range (3,5))
			{
				if(male)
				{
					id = (hatID % Pirate_lastMaleHatIndex)+1;
				}
				else
				{
					// Female pirate ids run from Pirate_lastMaleHatIndex to the last index of
					// pirateHatBacks.
					id = (hatID % (pirateHatBacks.Length - Pirate_lastMaleHatIndex)) + Pirate_lastMaleHatIndex;
				}

				hatSprites[0] = pirateHatBacks[id];
				hatSprites[1] = pirateHatFronts[id];
				hatSprites[2] = pirateHatUpBacks[id];
				hatSprites[3] = pirateHatUpFronts[id];
				hatSprites[4] = pirateHatFrontFronts[id];
				hat_back.gameObject.SetActive (true);
				hat_front.gameObject.SetActive (true);
				piratehatscount ++;
				hatID ++;
			}
			break;
		case 2: //Western
			if(westernhatscount < Random.Range (3,5))
			{
				if(male)
				{
					id = (hatID % Western_lastMaleHatIndex)+1;
				}
				else
				{
					id = (hatID % (westernHatBacks.Length - Western_lastMaleHatIndex)) + Western_lastMaleHatIndex;
				}

				hatSprites[0] = westernHatBacks[id];
				hatSprites[1] = westernHatFronts[id];
				hatSprites[2] = westernHatUpBacks[id];
				hatSprites[3] = westernHatUpFronts[id];
				hatSprites[4] = westernHatFrontFronts[id];
				hat_back.gameObject.SetActive (true);
				hat_front.gameObject.SetActive (true);
				westernhatscount ++;
				hatID ++;
			}
			break;		
		}
		hatOrientation = transform.parent.parent.parent.parent.parent.parent.parent.GetComponent <DummySheepVR> ().hatOrientation;
		// The (int) cast truncates, so 0.6 gives 0 here where LateUpdate's rounding gives 1.
		int hatOrientationID = (int)(hatOrientation.x) + 2 * (int)hatOrientation.y;
		SetHatOrientation(hatOrientationID);
	}

}
