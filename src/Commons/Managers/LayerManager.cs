using UnityEngine;

namespace Commons.Managers
{
	/// <summary>
	/// The UI layers that floating objects are put under: tooltips, popups and the balloons above
	/// buildings. They are made as children of this object when the scene does not give them.
	/// </summary>
	public class LayerManager : MonoBehaviour
	{
		public static LayerManager instance;

		public GameObject layerTooltips;
		public GameObject layerPopups;
		public GameObject balloonsPH;

		void Awake()
		{
			instance = this;
			layerTooltips = layerTooltips ?? Layer("Tooltips");
			layerPopups = layerPopups ?? Layer("Popups");
			balloonsPH = balloonsPH ?? Layer("Balloons");
		}

		GameObject Layer(string layerName)
		{
			GameObject go = new GameObject(layerName);
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			return go;
		}
	}
}
