/*
 * Gives every wool sprite one shared random colour at start: about 10% dark, 20% gray and 70%
 * white.
 */
using UnityEngine;

public class BabySheepColorizer : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer[] Wool;

	private void Start()
	{
		float value = Random.value;
		foreach (SpriteRenderer spriteRenderer in Wool)
		{
			if (value > 0.9f)
			{
				spriteRenderer.color = new Color(0.1f, 0.1f, 0.1f, 1f);
			}
			else if (value > 0.7f)
			{
				spriteRenderer.color = Color.gray;
			}
			else
			{
				spriteRenderer.color = Color.white;
			}
		}
	}
}
