// Stand-in for the AR effect SDK (not the SDK itself): the client the game talks to. It recognises
// nothing: the host sets the recognition result and presses the menu button.
using SonyMobile.AREffect;
using UnityEngine;

namespace SonyMobile.AREffect.Theme.Unity
{
	public class AREffectClient : MonoBehaviour
	{
		public interface IEventListener
		{
			void OnEvent(AREffectEvent ev);
		}

		public class AREffectEvent
		{
			public enum Type { MenuButtonPressed }

			public Type EventType { get; private set; }

			public AREffectEvent(Type type) { EventType = type; }
		}

		/// <summary>A recognised face: the points of each region, and its size on the screen.</summary>
		public class Face
		{
			public class RegionPoint
			{
				public Vector3 Position { get; set; }
			}

			public RegionPoint[] LeftEyebrowRegion { get; set; }
			public RegionPoint[] RightEyebrowRegion { get; set; }
			public RegionPoint[] LeftEyeRegion { get; set; }
			public RegionPoint[] RightEyeRegion { get; set; }
			public RegionPoint[] NoseRegion { get; set; }
			public RegionPoint[] NoseTopRegion { get; set; }
			public RegionPoint[] MouthRegion { get; set; }
			public Vector2 Size { get; set; }
		}

		public IEventListener EventListener { get; set; }

		/// <summary>Set by the host; empty until the camera recognises something.</summary>
		public RecognitionResult RecognitionResult { get; set; }

		/// <summary>Scene units per tracker unit.</summary>
		public double WorldScale { get; set; }

		public AREffectClient()
		{
			RecognitionResult = new RecognitionResult();
			WorldScale = 1.0;
		}

		/// <summary>Host: the user pressed the AR menu button.</summary>
		public void PressMenuButton()
		{
			if (EventListener != null) EventListener.OnEvent(new AREffectEvent(AREffectEvent.Type.MenuButtonPressed));
		}
	}
}
