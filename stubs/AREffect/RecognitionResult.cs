// Stand-in for the AR effect SDK (not the SDK itself): what the camera recognised, set by the host.
using UnityEngine;

namespace SonyMobile.AREffect
{
	public class Landmark
	{
		public Vector3 Position { get; set; }
	}

	public class RecognitionResult
	{
		public Landmark[] Landmarks { get; set; }

		public int LandmarkCount { get { return Landmarks.Length; } }

		public RecognitionResult(params Landmark[] landmarks) { Landmarks = landmarks; }
	}
}
