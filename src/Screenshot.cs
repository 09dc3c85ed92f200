/*
 * Empty component that only adds a Screenshot entry to the camera menu.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("CloudsAndSheep/Camera/Screenshot")]
public class Screenshot : MonoBehaviour {
}
