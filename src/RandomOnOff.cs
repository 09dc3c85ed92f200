/*
 * Deactivates every listed object in Awake, then activates one picked at random, so only that one
 * stays on.
 */
using UnityEngine;

public class RandomOnOff : MonoBehaviour {
    [SerializeField]
    private GameObject[] GameObjects;
	void Awake () 
	{
        foreach(GameObject go in GameObjects)
        {
            go.SetActive(false);
        }
        GameObjects[Random.Range(0, GameObjects.Length)].SetActive(true);
	}
	

}
