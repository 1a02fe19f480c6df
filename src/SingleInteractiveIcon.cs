/*
 * Shows a fading-in sprite, with an optional "xN" counter, over a building's anchor in the
 * balloons layer, and re-projects and zoom-scales it every frame. CreateIcon instantiates the
 * prefab, positions it and calls Init, which loads the market atlas and starts a TweenAlpha after
 * spawnTime. A click sends "Activate" to the item's GameObject and destroys the icon.
 */
using UnityEngine;
using Commons.Injector;
using Commons.Cam;
using Commons.Managers;

public class SingleInteractiveIcon : MonoBehaviour{
	//Size Values
	private const float MIN_ICON_SIZE = 0.3f;
	private const float MAX_ICON_SIZE = 1.3f;

	//Icon Values
	public UISprite icon;
	public UIMagicLabel counter;
	public float spawnTime;
	public float height = 1.5f;

	//Reference Variables
	private ItemController controller;
	private CameraManager cameraManager;
	private AtlasManager atlasManager;
	private Transform anchor;
	private Camera mainCamera;

	/// <summary>
	/// Creates a interactive icon above the specified building.
	/// </summary>
	/// <param name="controller">Item that will be modified.</param>
	/// <param name="iconName">Icon used.</param>
	/// <param name="iconAnchor">Transform that has the proper icon position.</param>
	public static SingleInteractiveIcon CreateIcon(ItemController controller, string iconName, Transform iconAnchor, float iconScale, int count) {
		//Create the Icons
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Misc/WateringIcon"));
		SingleInteractiveIcon icon = go.GetComponent<SingleInteractiveIcon>();

		Camera nguiCamera = Context.Instance.GetObject<Camera>("nguiCamera");
		Transform parent = LayerManager.instance.balloonsPH.transform;
		go.transform.parent = parent;

		// A count of 1 or less hides the counter; a count of 3 shows "x3".
		if (count <= 1) {
			icon.counter.gameObject.SetActive(false);
		}
		else {
			icon.counter.text = "x" + count.ToString();
		}

		float sclRate = icon.GetScaleRate();
		go.transform.localScale = new Vector3(sclRate,sclRate,sclRate);

		//Set the Icon transparent
		Color c = icon.icon.color;
		// Alpha starts at 0 so the TweenAlpha in Init fades the sprite from invisible to 1 over
		// 0.3 s.
		c.a = 0;
		icon.icon.color = c;

		//Set the relevant parameters
		icon.anchor = iconAnchor;
		icon.controller = controller;

		//Position the Icon above the building
		Vector3 pos = iconAnchor.position + Vector3.up*icon.height;
		CameraManager cameraManager = Context.Instance.GetObject<CameraManager>("cameraManager");
		Camera unityCamera = Context.Instance.GetObject<Camera>("unityCamera");
		go.transform.position = cameraManager.WorldToUI(pos, unityCamera, nguiCamera);
		go.transform.localPosition += Vector3.forward*150;

		// Init relies on atlasManager, which Awake set during Instantiate.
		icon.Init(iconName, iconScale);

		return icon;
	}

	public void Init(string iconName, float iconScale) {
		this.icon.atlas = atlasManager.LoadAtlas("Atlases/market");
		this.icon.spriteName = iconName;
		this.icon.MakePixelPerfect();
		// Multiplying after MakePixelPerfect applies iconScale on top of the sprite's native pixel
		// size.
		this.icon.transform.localScale *= iconScale;

		TweenAlpha tween = TweenAlpha.Begin(this.icon.gameObject, 0.3f, 1);
		tween.delay = this.spawnTime;
		tween.method = UITweener.Method.EaseIn;
		tween.eventReceiver = this.gameObject;
	}

	public void Awake() {
		this.cameraManager = Context.Instance.GetObject<CameraManager>("cameraManager");
		this.atlasManager = Context.Instance.GetObject<AtlasManager>("atlasManager");
		this.mainCamera = Context.Instance.GetObject<Camera>("unityCamera");
	}

	void LateUpdate(){
		float sclRate = GetScaleRate();
		
		transform.localScale = new Vector3(sclRate,sclRate,sclRate);
		
		Vector3 pos = this.anchor.position + Vector3.up*this.height;
		Camera nguiCamera = UICamera.mainCamera;
		this.transform.position = this.cameraManager.WorldToUI(pos, this.mainCamera, nguiCamera);

		pos = this.transform.localPosition;
		// Each frame sets local z to 0, so the +150 z offset from CreateIcon only lasts until the
		// first LateUpdate.
		pos.z = 0;
		this.transform.localPosition = pos;
	}
	
	public void Finished(){
		Destroy(this.gameObject);
	}

	void IconClicked(){
		this.controller.gameObject.SendMessage("Activate");
		this.Finished();
	}
	
	private float GetScaleRate () {
		float zoomRate = ((IsoCamera) cameraManager.main).zoom;
		
		// Zoom 0 gives 1.3 and zoom 1 gives 0.3, with a linear blend in between.
		return (MIN_ICON_SIZE*zoomRate)+(1-zoomRate)*(MAX_ICON_SIZE);
	}
}
