/*
 * Exposes a Vector3 position used as a tutorial target.
 */
using UnityEngine;

namespace Commons.Managers.Tutorial {
	public interface ITutorialTargetable {
		Vector3 tutorialTarget { get; }
	}
}
