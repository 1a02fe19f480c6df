/*
 * Camera contract for focusing on a world point, with an optional offset and duration, and for
 * centering and translating. It also converts between screen and world coordinates, exposes zoom
 * and bounds, and raises events when focusing or zooming finishes.
 */
using UnityEngine;

namespace Commons.Cam {
	public interface ICamera {
		void Focus(Vector3 point, float duration);
		void Focus(Vector3 point);
		void Focus(Vector3 point, Vector3 offset);
		void Focus(Vector3 point, Vector3 offset, float duration);
		void Center(Vector3 point);

		void Translate(Vector3 point);
		void Translate(Vector3 point, Space e);
		void StopDragSpeed();

		Ray ScreenRay(Vector3 screenPos);
		Vector3 ScreenPosition(Vector3 worldPos);
		Vector3 WorldPosition(Vector3 screenPosition);

		float zoom { get; set; }
		Bounds bounds { get; set; }

		event BasicEventHandler OnDoneFocusing;
		event BasicEventHandler OnDoneZooming;
	}
}
