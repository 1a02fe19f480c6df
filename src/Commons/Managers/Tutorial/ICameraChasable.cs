/*
 * Exposes a position for a camera to chase and raises an event when chasing ends.
 */
using UnityEngine;

namespace Commons.Managers.Tutorial {
	
	public interface ICameraChasable {
		Vector3 chaseTarget { get; }
		bool isAtChaseEnd { get; }
		event CameraChasableEventHandler OnDoneChasing;
	}
}
