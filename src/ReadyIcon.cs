/*
 * Keeps a clickable icon from a prefab under the NGUI camera, floating over a world anchor at a
 * stored height. CreateIcon instantiates the prefab, wires the item and anchor, and does the first
 * projection and scaling. LateUpdate repeats that work every frame, and a click sends "Activate"
 * to the item's GameObject.
 */
using UnityEngine;
using Commons.Injector;
using Commons.Cam;

public class ReadyIcon : MonoBehaviour{
	//Size Values
	private const float MIN_ICON_SIZE = 0.3f;
	private const float MAX_ICON_SIZE = 1.3f;

	//Reference Variables	
	private Camera mainCamera;
	public CameraManager cameraManager;
	private Transform anchor;
	private ItemController itemController;
	private float height;

	/// <summary>
	/// Creates this icon above the specified building.
	/// </summary>
	public static ReadyIcon CreateIcon(ItemController itemController, Transform iconAnchor, float height, string prefabName = "readyIcon", bool isFullPath=false){

		//Create the Icons
		GameObject go = (GameObject)Instantiate(Resources.Load((isFullPath ? string.Empty : "Prefabs/Misc/") + prefabName));
		ReadyIcon icon = go.GetComponent<ReadyIcon>();

		icon.itemController = itemController;

		Camera nguiCamera = Context.Instance.GetObject<Camera>("nguiCamera");

		go.transform.parent = nguiCamera.transform;

		icon.height = height; //Evitamos problemas cuando desactivan el objeto
		icon.anchor = iconAnchor;

		Vector3 pos=iconAnchor.position;
		pos.y=height;
		Camera unityCamera = Context.Instance.GetObject<Camera>("unityCamera");
		// icon.cameraManager is already filled here because Awake runs inside Instantiate for an
		// active prefab.
		go.transform.position = icon.cameraManager.WorldToUI(pos, unityCamera, nguiCamera);
		
		// The icon is pushed 150 local units along z after every projection, both here and in
		// LateUpdate.
		go.transform.localPosition += Vector3.forward*150;
		
		float sclRate = icon.GetScaleRate();
		go.transform.localScale = new Vector3(sclRate,sclRate,sclRate);
			
		return icon;
	}


	public void Awake() {
		this.cameraManager = Context.Instance.GetObject<CameraManager>("cameraManager");
		this.mainCamera = Context.Instance.GetObject<Camera>("unityCamera");
	}

	void Start(){
	}

	void LateUpdate(){
		// Without the unity camera looked up in Awake, the icon keeps its last position and scale.
		if (this.mainCamera == null) {
			return;
		}

		float sclRate = GetScaleRate();

		transform.localScale = new Vector3 (sclRate, sclRate, sclRate);

		Vector3 pos=this.anchor.position;
		pos.y=this.height;
		Camera nguiCamera = UICamera.mainCamera;
		transform.position = this.cameraManager.WorldToUI(pos, this.mainCamera, nguiCamera);

		transform.localPosition += Vector3.forward*150;
	}

	void IconClicked(){
		this.itemController.gameObject.SendMessage("Activate");
	}
	
	private float GetScaleRate () {
		float zoomRate = ((IsoCamera) cameraManager.main).zoom;
		
		// Blends linearly between the two sizes: zoom 0 gives 1.3, zoom 1 gives 0.3, and zoom 0.5
		// gives 0.15 + 0.65 = 0.8; zooms outside 0..1 go beyond those sizes.
		return (MIN_ICON_SIZE*zoomRate)+(1-zoomRate)*(MAX_ICON_SIZE);
	}
	

}
