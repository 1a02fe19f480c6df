using System.Collections.Generic;
using Commons.Managers.Effects;
using UnityEngine;

namespace Commons.Managers
{
	/// <summary>
	/// Spawns effects from their prefabs, reusing an instance that has finished (deactivated
	/// itself). It hands itself and the NGUI camera to RewardEffect, whose static calls spawn through
	/// it.
	/// </summary>
	public class EffectsManager : MonoBehaviour
	{
		public Camera UiCamera { get; set; }

		/// <summary>
		/// The NGUI root that UI effects (those with widgets) are made under, in its pixel space.
		/// </summary>
		public UIRoot UiRoot { get; set; }

		private Dictionary<EffectId, List<GameObject>> pool = new Dictionary<EffectId, List<GameObject>>();

		public void Init()
		{
			RewardEffect.effectsManager = this;
			RewardEffect.uiCamera = UiCamera;
		}

		/// <summary>
		/// The effect comes back active; the caller places it.
		/// </summary>
		public GameObject Spawn(EffectId effect)
		{
			List<GameObject> instances;

			if (!pool.TryGetValue(effect, out instances))
			{
				instances = pool[effect] = new List<GameObject>();
			}

			instances.RemoveAll(go => go == null);
			GameObject spawned = instances.Find(go => !go.activeSelf);

			if (spawned != null)
			{
				spawned.SetActive(true);
				return spawned;
			}

			spawned = (GameObject) Instantiate(Resources.Load("Prefabs/Effects/" + effect));

			if (spawned.GetComponentInChildren<UIWidget>() != null)
			{
				// Parenting keeps the world scale; the prefab's scale is meant in the root's pixels.
				Vector3 scale = spawned.transform.localScale;
				spawned.transform.parent = UiRoot.transform;
				spawned.transform.localScale = scale;
			}

			instances.Add(spawned);
			return spawned;
		}
	}
}
