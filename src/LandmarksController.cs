/*
 * Places a marker at every landmark in the AREffectClient recognition result, scaled by
 * Client.WorldScale. Markers are made on demand, reused from frame to frame, and hidden by zero
 * scale when fewer landmarks are reported.
 */
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;
using System.Collections.Generic;

public class LandmarksController : MonoBehaviour
{	
	private bool showFlag = false;
	public AREffectClient Client;
	public GameObject LandmarkObject;
	public GUIText DebugText;
	private List<GameObject> landmarkList = new List<GameObject>();
	
	public bool IsShow
	{
		get
		{
			return showFlag;
		}
	}
	void Start ()
	{		
		landmarkList = new List<GameObject>();
		showFlag = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		int landmarkCount = Client.RecognitionResult.LandmarkCount;
		if(showFlag)
		{
			// When no landmarks are reported, nothing is updated and markers keep their last
			// positions.
			if(landmarkCount > 0)
			{
				// Extra markers are shrunk to zero rather than destroyed, so they can be reused
				// when the count grows.
				for(int j = landmarkCount; j < landmarkList.Count; j++)
				{
					landmarkList[j].transform.localScale = Vector3.zero;
				}
				for(int i = 0; i < landmarkCount; i++)
				{
					Vector3 pos = Client.RecognitionResult.Landmarks[i].Position;
					// Markers are created only in debug builds. In a release build there are none to
					// place.
					if(i >= landmarkList.Count && Debug.isDebugBuild)
					{
						GameObject go = (GameObject)Instantiate(LandmarkObject);
			            go.transform.parent = this.transform;
			            go.SetActive(true);
			            landmarkList.Add(go);
					}
					if(i >= landmarkList.Count)
					{
						// No marker exists for this index, so the rest are skipped.
						break;
					}
					landmarkList[i].transform.position = pos * (float)Client.WorldScale;
					landmarkList[i].transform.localScale = Vector3.one;
				}
			}
		}
	}
	
	/// <summary>
	/// Hidden markers are deactivated, and Update stops placing markers while showFlag is false.
	/// </summary>
	public void SetShow(bool show)
	{
		for(int i = 0; i < landmarkList.Count; i++)
			landmarkList[i].SetActive(show);
		showFlag = show;	
 	}
}
