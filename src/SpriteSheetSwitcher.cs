/*
 * In the editor, each gizmo draw swaps every child renderer's sprite for the same-named sprite
 * from the Resources sheet spriteSheetName. Renderers without a sprite, or without a match, stay
 * unchanged.
 */
using UnityEngine;

public class SpriteSheetSwitcher : MonoBehaviour {

    public string spriteSheetName;

    void Replace() {
        Sprite[] newSprites = Resources.LoadAll<Sprite>(spriteSheetName);

        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers) {
            Sprite s = System.Array.Find(newSprites, (item) => renderer.sprite && item.name == renderer.sprite.name);
            if (s) {
                renderer.sprite = s;
            }
        }
    }

    void OnDrawGizmos() {
        Replace();
    }

}
