/*
 * Spawns clouds at a randomised steady rate under this object's first child, each entering past
 * the right edge of the world core with a random size, type, depth and speed. Restart fills the
 * sky with a starting batch and then restarts the spawn loop, while SetCloudsForScenario tunes
 * density, wind and whether large clouds appear.
 */
using UnityEngine;
using System.Collections;
using System;

public class CloudController : MonoBehaviour
{
	[SerializeField]private float CloudsPerSecond;
	[SerializeField]private GameObject CloudPrefab;
	[SerializeField]private GameObject TumbleWeed;
	[Range(.1f, 5f), SerializeField]private float Windyness = 1f;
	private bool largeCloudsAllowed = true;
	
	public static Transform plane;

	public void Awake() {
		// Kept in a static field so it can be reached without a reference to this controller.
		plane = transform.Find("_Floor").GetComponent<Transform>();
	}

	public void SetCloudsForScenario(int scenario)
	{
		//set clouds values for scenario

		switch(scenario) 
		{
		case 0:
			largeCloudsAllowed = true;
			CloudsPerSecond = 0.17f;
			Windyness = 0.7f;
			break;
		case 1:
			largeCloudsAllowed = true;
			CloudsPerSecond = 0.2f;
			Windyness = 0.8f;
			break;
		case 2:
			largeCloudsAllowed = false;
			CloudsPerSecond = 0.15f;
			Windyness = 0.6f;
			break;
		}
	}

	public void Restart(){
		SpawnStartClouds();
		StopAllCoroutines();
		StartCoroutine(SpawnCloud());
	}

	void SpawnStartClouds()
	{
		// Enough clouds for about 40 seconds of spawning. At 0.17 per second the loop runs while i
		// < 6.8, giving 7 clouds, each pushed left by up to the core width.
		for (int i = 0; i < CloudsPerSecond * 40f; i++)
		{
			Cloud cloud = DoSpawnCloud();
			cloud.transform.localPosition += new Vector3(-UnityEngine.Random.Range(0f, WorldCreator.core.size.x + .5f), 0, 0);
			cloud.transform.localScale = Vector3.one;
			cloud.StartCoroutine(cloud.SetAlpha(1f));
		}
	}

	Cloud DoSpawnCloud()
	{
		GameObject cloud = Instantiate(CloudPrefab) as GameObject;
		Cloud cloudscript = cloud.GetComponent<Cloud>();
		cloud.transform.parent = transform.GetChild(0);
		cloud.transform.localPosition = new Vector3(WorldCreator.core.size.x / 2f + 1f + 2f * UnityEngine.Random.value, 3f + UnityEngine.Random.Range(0f, 1.7f), UnityEngine.Random.Range(-WorldCreator.core.size.z / 2f, WorldCreator.outer.size.z / 2f));
		// d is 1 at z = 0 and 0 at the outer edge, so the x offset runs from +1 to -1 with depth.
		float d = 1f - Mathf.Abs(cloud.transform.localPosition.z) / (WorldCreator.outer.size.z / 2f);
		cloud.transform.localPosition += new Vector3(d * 2 - 1f, 0, 0);
		cloudscript.SetSpeed(UnityEngine.Random.Range(0.3f, 0.6f) * Windyness);

		
		float rSize = UnityEngine.Random.value;
		if (rSize > .66f && largeCloudsAllowed)
		{
			//big clouds
			float rType = UnityEngine.Random.value;
			bool thunder = false;
			bool rain = false;
			if (rType > .9f)
				rain = true;
			if (rType > .75f)
				thunder = true;
			
			// rType above 0.9 gives thunder, 0.75 to 0.9 gives rain, and anything else gives
			// normal. When large clouds are barred, the top third falls through to medium.
			cloudscript.SetSize(Cloud.Size.Large, thunder ? rain ? Cloud.Type.thunder : Cloud.Type.rain : Cloud.Type.normal);
		}
		else if (rSize > .33f)
		{
			//medium
			cloudscript.SetSize(Cloud.Size.Medium, Cloud.Type.normal);
		}
		else
		{
			//small
			cloudscript.SetSize(Cloud.Size.Small, Cloud.Type.normal);
		}
		return cloudscript;
	}

	IEnumerator SpawnCloud()
	{
		DoSpawnCloud();
		// At 0.2 clouds per second the wait is 5 seconds times 0.9 to 1.2, so 4.5 to 6 seconds.
		yield return new WaitForSeconds((1f / CloudsPerSecond) * UnityEngine.Random.Range(.9f, 1.2f));
		StartCoroutine(SpawnCloud());
	}
}
