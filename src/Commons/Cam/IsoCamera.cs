using UnityEngine;

namespace Commons.Cam
{
	/// <summary>
	/// The game camera: an orthographic camera looking at the farm. zoom runs 0 (far) to 1 (near),
	/// mapped onto the orthographic size between maxSize and minSize. Focus glides the camera so the
	/// point is in the middle of the screen; the position is kept inside bounds when they are set.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class IsoCamera : MonoBehaviour, ICamera
	{
		public event BasicEventHandler OnDoneFocusing;
		public event BasicEventHandler OnDoneZooming;

		public float minSize = 3f;
		public float maxSize = 10f;

		private float _zoom;
		private Bounds? _bounds;
		private Vector3 focusFrom, focusTo;
		private float focusTime = -1f, focusDuration;

		private Camera Cam { get { return GetComponent<Camera>(); } }

		public float zoom
		{
			get { return _zoom; }
			set
			{
				_zoom = Mathf.Clamp01(value);
				Cam.orthographicSize = maxSize + (minSize - maxSize) * _zoom;
				if (OnDoneZooming != null) OnDoneZooming(this, BasicEventArgs.Empty);
			}
		}

		public Bounds bounds
		{
			get { return _bounds ?? default(Bounds); }
			set { _bounds = value; }
		}

		public void Focus(Vector3 point) { Focus(point, Vector3.zero, 0f); }
		public void Focus(Vector3 point, float duration) { Focus(point, Vector3.zero, duration); }
		public void Focus(Vector3 point, Vector3 offset) { Focus(point, offset, 0f); }

		public void Focus(Vector3 point, Vector3 offset, float duration)
		{
			focusFrom = transform.position;
			focusTo = Clamp(new Vector3(point.x + offset.x, point.y + offset.y, focusFrom.z));
			focusDuration = duration;
			focusTime = 0f;
			if (duration <= 0f) Step(0f);
		}

		public void Center(Vector3 point)
		{
			StopDragSpeed();
			transform.position = Clamp(new Vector3(point.x, point.y, transform.position.z));
		}

		public void Translate(Vector3 point) { Translate(point, Space.World); }

		/// <summary>
		/// The camera is not rotated, so both spaces move the same way.
		/// </summary>
		public void Translate(Vector3 point, Space e)
		{
			transform.position = Clamp(transform.position + point);
		}

		public void StopDragSpeed()
		{
			focusTime = -1f;
		}

		public Ray ScreenRay(Vector3 screenPos) { return Cam.ScreenPointToRay(screenPos); }
		public Vector3 ScreenPosition(Vector3 worldPos) { return Cam.WorldToScreenPoint(worldPos); }
		public Vector3 WorldPosition(Vector3 screenPosition) { return Cam.ScreenToWorldPoint(screenPosition); }

		void Update()
		{
			if (focusTime >= 0f) Step(Time.deltaTime);
		}

		private void Step(float dt)
		{
			focusTime += dt;
			float t = focusDuration > 0f ? Mathf.Clamp01(focusTime / focusDuration) : 1f;
			transform.position = focusFrom + (focusTo - focusFrom) * t;
			if (t < 1f) return;
			focusTime = -1f;
			if (OnDoneFocusing != null) OnDoneFocusing(this, BasicEventArgs.Empty);
		}

		private Vector3 Clamp(Vector3 p)
		{
			if (!_bounds.HasValue) return p;
			Bounds b = _bounds.Value;
			return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), p.z);
		}
	}
}
