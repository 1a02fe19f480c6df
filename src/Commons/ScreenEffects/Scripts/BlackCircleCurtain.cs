/*
 * A screen-effect component that animates ratio between 0 and 1 over a set time. Open starts from
 * closed and raises ratio, while Close starts from opened and lowers it. Update advances the
 * elapsed time each frame and raises OnDoneOpening or OnDoneClosing when the time runs out.
 */
using UnityEngine;

namespace Commons.ScreenEffects.Scripts
{
	[ExecuteInEditMode]
    [AddComponentMenu("ScreenEffects/BlackCircle")]
    public class BlackCircleCurtain : CC_Base
	{
    	public event BasicEventHandler OnDoneOpening;
		public event BasicEventHandler OnDoneClosing;

		private enum AnimOrientation
		{
			OPENING,
			CLOSING
		}

		private float _animElapsedTime;
		private float _animTotalTime;

		private bool _ratioChanged = true;
		private float _ratio = 1.0f;

		private AnimOrientation _animOrientation;

		public float ratio {
			get { return _ratio; }
			set {
				value = Mathf.Clamp01(value);
				if (value != _ratio) {
					_ratio = value;
					_ratioChanged = true;
				}
			}
		}
		
		private bool isAnimating {
			get {
				return _animTotalTime > _animElapsedTime;
			}
		}

		public void SetOpened ()
		{
			ratio = 1.0f;
			enabled = false;
		}

		public void SetClosed ()
		{
			ratio = 0.0f;
			enabled = true;
		}

		public void Open (float secs)
		{
			SetClosed ();

			_animTotalTime = secs;
			_animElapsedTime = 0;
			_animOrientation = AnimOrientation.OPENING;
			
			enabled = true;
		}

		public void Close (float secs)
		{
			SetOpened ();
			
			_animTotalTime = secs;
			_animElapsedTime = 0;
			_animOrientation = AnimOrientation.CLOSING;
			
			enabled = true;
		}

		private void DoneOpening() {
			if (OnDoneOpening != null)
				OnDoneOpening (this, BasicEventArgs.Empty);
			
			// After opening the component is disabled, while after closing it stays enabled.
			enabled = false;
		}
		
		private void DoneClosing() {
			if (OnDoneClosing != null)
				OnDoneClosing (this, BasicEventArgs.Empty);
			
			enabled = true;
		}
		
		private void Update() {
			if (isAnimating)
			{
				_animElapsedTime += Time.deltaTime;
				// With secs 2 and 0.5 s elapsed, opening gives 0.25 and closing gives 1 - 0.25 =
				// 0.75. An overshoot past the total clamps to 1 before the closing inversion, so
				// closing ends at 0.
				ratio = _animElapsedTime / _animTotalTime;
				if (_animOrientation == AnimOrientation.CLOSING) {
					ratio = 1 - ratio;
				}
				
				if (!isAnimating)
				{
					if (_animOrientation == AnimOrientation.OPENING)
						DoneOpening ();
					else
						DoneClosing ();
				}
			}
		}
	}
}
