/*
 * At start, gives the sheep a random wool look: it hides the sprites under RemoveForBlankSheep,
 * then enables one weighted random wool set and tints its wool and tail parts near-black, gray or
 * white.
 */
using UnityEngine;
using System.Collections.Generic;

public class WoolSizeController : MonoBehaviour {

	[SerializeField]
	private List<GameObject> RemoveForBlankSheep;

	[SerializeField]
	private Color woolColor;
	[SerializeField]
	private List<GameObject> woolType0;
	[SerializeField]
	private List<GameObject> woolType1;
	[SerializeField]
	private List<GameObject> woolType2;
	[SerializeField]
	private List<GameObject> woolType3;
	[SerializeField]
	private List<GameObject> woolType4;
	[SerializeField]
	private List<GameObject> woolType5;
	
	private List<List<GameObject>> woolTypes;

	// Use this for initialization
	void Start () {
		RandomWool();
	}
	void RandomWool()
	{
		// The fourteen entries are the weights: type0 1/14, type1 5/14, type2 4/14, type3 2/14,
		// and type4 and type5 1/14 each; the integer Random.Range gives 0 to 13.
		woolTypes = new List<List<GameObject>>();
		woolTypes.Add(woolType0);
		woolTypes.Add(woolType1);
		woolTypes.Add(woolType1);
		woolTypes.Add(woolType1);
		woolTypes.Add(woolType1);
		woolTypes.Add(woolType1);
		woolTypes.Add(woolType2);
		woolTypes.Add(woolType2);
		woolTypes.Add(woolType2);
		woolTypes.Add(woolType2);
		woolTypes.Add(woolType3);
		woolTypes.Add(woolType3);
		woolTypes.Add(woolType4);
		woolTypes.Add(woolType5);
		int index = UnityEngine.Random.Range(0,woolTypes.Count);

		// Hiding comes first, so an object in both lists ends up visible.
		foreach(GameObject g in RemoveForBlankSheep)
		{
			foreach(SpriteRenderer sr in g.GetComponentsInChildren <SpriteRenderer>())
			{
				sr.enabled = false;
			}
		}
		// One draw for the whole sheep: above 0.9 gives near-black (about 10%), above 0.7 gray
		// (about 20%), and otherwise white.
		float blackOrGrayOrWhite = UnityEngine.Random.value;
		foreach(GameObject g in woolTypes[index])
		{
			foreach(SpriteRenderer sr in g.GetComponentsInChildren <SpriteRenderer>())
			{
				sr.enabled = true;
				// Sprites whose object name lacks wool or tail are only enabled and keep their own
				// colour.
				if(g.name.Contains("wool") || g.name.Contains("tail"))
				{

					if(blackOrGrayOrWhite > 0.9f)
					{
						sr.color = new Color(.1f, .1f, .1f, 1);
					}
					else if(blackOrGrayOrWhite > 0.7f)
					{
						sr.color = Color.gray;
					}
					else
					{
						sr.color = Color.white;
					}
				}
			}
		}

	}
}
