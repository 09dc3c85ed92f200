/*
 * On Start, shows one random sprite from the list on the first child SpriteRenderer.
 */
using UnityEngine;

public class Obj_GroundedSpritepoolSelector : MonoBehaviour {

	[SerializeField]
	private Sprite[] sprites;

	void Start () 
	{
		int spriteNum = Random.Range(0, sprites.Length);
		SpriteRenderer sr = GetComponentInChildren<SpriteRenderer>();
		
		sr.sprite = sprites[spriteNum];
	}

}
