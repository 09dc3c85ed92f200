// Stand-in for the AR effect SDK (not the SDK itself): the effector that the world is built under. The
// host sets the face it follows.
using UnityEngine;

namespace SonyMobile.AREffect.Theme.Unity
{
	public class AREffectEffector : MonoBehaviour
	{
		public AREffectClient.Face TargetFace { get; set; }

		/// <summary>The renderer the SDK would draw the effect with; the world clears it.</summary>
		public Renderer render;
	}
}
