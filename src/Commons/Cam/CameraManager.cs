using UnityEngine;

namespace Commons.Cam
{
	/// <summary>
	/// Holds the scene's two cameras: the game camera (tagged MainCamera, with the IsoCamera that
	/// moves it) and the NGUI camera that draws the interface. When the scene has none they are made
	/// here, as children of this object.
	/// </summary>
	public class CameraManager : MonoBehaviour
	{
		private IsoCamera isoCamera;

		public ICamera main
		{
			get { return isoCamera; }
		}

		void Awake()
		{
			isoCamera = FindObjectOfType<IsoCamera>();

			if (isoCamera == null)
			{
				GameObject world = new GameObject("Main Camera");
				world.tag = "MainCamera";
				world.transform.parent = transform;
				world.transform.position = new Vector3(0f, 0f, -100f);
				isoCamera = world.AddComponent<IsoCamera>();
			}

			if (FindObjectOfType<UICamera>() == null)
			{
				GameObject ui = new GameObject("UI Camera");
				ui.transform.parent = transform;
				ui.AddComponent<Camera>().orthographicSize = 1f;
				ui.AddComponent<UICamera>();
			}
		}

		/// <summary>
		/// The point of the UI camera's plane drawn over a world point seen by the world camera.
		/// </summary>
		public Vector3 WorldToUI(Vector3 worldPos, Camera worldCamera, Camera uiCamera)
		{
			Vector3 screen = worldCamera.WorldToScreenPoint(worldPos);
			screen.z = 0f;
			return uiCamera.ScreenToWorldPoint(screen);
		}
	}
}
