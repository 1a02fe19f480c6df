/*
 * Spawns a label showing an XP, coin or credit amount and flies it toward the matching HUD
 * counter. The DisplayRewards methods pick the HUD target, layer and effect id, then call Show,
 * which turns the origin into screen pixels. ShowWithScreenOrigin spawns the effect, places it
 * with SetText, works out start and target points and builds a FlyingTween that Update drives.
 * When that tween ends, Finish plays the optional sound and deactivates the object. The static
 * effectsManager is used on every spawn, and uiCamera is read by the UI path of Show and by
 * SetText.
 */
using Commons.Cam;
using Commons.Game.Facades;
using Commons.Injector;
using Commons.Managers;
using Commons.Managers.Effects;
using UnityEngine;

public class RewardEffect : MonoBehaviour {
	public int SoundId;
	public UIMagicLabel message;
	public float zOffset;

	private float elapsedTime;
	private float totalTime;
	private Vector3 targetPoint,startPoint;
	private static Vector3 targetOffset = new Vector3(180,0,0);
	private SoundManager soundManager;
	private UIWidget[] mWidgets;

	public static EffectsManager effectsManager;
	public static Camera uiCamera;

	private FlyingTween flyingTween;

	void SetAlpha(float val){
		// Needs mWidgets, which ShowWithScreenOrigin fills before calling this.
		for (int i = 0, imax = mWidgets.Length; i < imax; ++i)
		{
			UIWidget w = mWidgets[i];
			Color c = w.color;
			c.a = val;
			w.color = c;
		}
	}

	void SetText(Vector3 screenPos, string tooltipText) {
		screenPos.z = 0;
		if(this.message != null && !string.IsNullOrEmpty(tooltipText)){
			if (this.message != null) {
				this.message.text = tooltipText;
			}

			if( uiCamera!=null ){
				// Turns pixels into viewport fractions clamped to 0..1; for example x = 480 on a
				// 960-pixel-wide screen gives 0.5.
				screenPos.x = Mathf.Clamp01(screenPos.x/Screen.width);
				screenPos.y = Mathf.Clamp01(screenPos.y/Screen.height);

				// The orthographic size is divided by the parent's world y scale, or by 1 when
				// there is no parent.
				float pixelSize = uiCamera.orthographicSize/(transform.parent!=null ? transform.parent.lossyScale.y : 1f);

				float halfWindowHeightPixels = Screen.height*0.5f/pixelSize;
				Vector2 relativePixelSize = new Vector2(halfWindowHeightPixels*transform.localScale.x/Screen.width, halfWindowHeightPixels*transform.localScale.y/Screen.height);

				// Keeps the label on screen: x is capped to leave relativePixelSize.x at the right
				// edge, and y is raised to at least relativePixelSize.y from the bottom.
				screenPos.x = Mathf.Min(screenPos.x, 1 - relativePixelSize.x);
				screenPos.y = Mathf.Max(screenPos.y, relativePixelSize.y);

				transform.position = uiCamera.ViewportToWorldPoint(screenPos);

				screenPos = transform.localPosition;
				// Rounds the local position to whole units after the viewport placement.
				screenPos.x = Mathf.Round(screenPos.x);
				screenPos.y = Mathf.Round(screenPos.y);
				transform.localPosition = screenPos;
			}
		}
	}
	
	public static void Show(string text, Vector3 origin, GameObject target, ICamera camera, Transform layer, EffectId fxName, bool worldCoords = true) {
		// Non-world origins go through uiCamera.WorldToScreenPoint and world origins through the
		// game camera's ScreenPosition; both give the screen pixels that SetText expects.
		ShowWithScreenOrigin(text, !worldCoords ? uiCamera.WorldToScreenPoint(origin) : camera.ScreenPosition(origin), target, layer, fxName, worldCoords);
	}

	public static void ShowUI(string text, Vector3 origin, GameObject target, ICamera camera, Transform layer, EffectId fxName){
		Show(text, origin, target, camera, layer, fxName, false);
	}


	public static void ShowWithScreenOrigin(string text, Vector3 origin, GameObject target, Transform layer, EffectId fxName, bool worldCoords, float? zPos = null) {
		GameObject go = effectsManager.Spawn(fxName);
		go.transform.parent = layer;
		RewardEffect re = go.GetComponent<RewardEffect>();
		// A spawned effect without a RewardEffect stays parented to the layer but gets no text or
		// animation.
		if (re == null) {
			return;
		}

		re.soundManager = Context.Instance.GetObject<SoundManager>("soundManager");

		re.SetText(origin, text);
		re.startPoint = go.transform.localPosition;
		// The target is the HUD widget's local position plus its parent's local position plus 180
		// on x, so the target needs a parent.
		re.targetPoint = target.transform.localPosition + target.transform.parent.localPosition + targetOffset;
		// The z value is chosen in order: an explicit zPos first, then -100 for world origins,
		// otherwise the local z that results from placing the object at world z = -1.
		if( zPos.HasValue ) {
			re.startPoint.z = zPos.Value;
			re.targetPoint.z = zPos.Value;
		} else if( worldCoords ) {
			re.startPoint.z = -100;
			re.targetPoint.z = -100;

		} else {
			re.transform.position = new Vector3(re.transform.position.x, re.transform.position.y, -1);
			re.startPoint.z = re.transform.localPosition.z;
			re.targetPoint.z = re.startPoint.z;

		}
	
		re.mWidgets=re.GetComponentsInChildren<UIWidget>();

		re.elapsedTime = 0;
		re.totalTime = 1;
		re.SetAlpha(1);
		go.transform.localScale = Vector3.one;

		re.StartAnimation();
	}

	void StartAnimation(){
		// Finish is handed to the tween as its end callback; Update advances the tween each frame.
		flyingTween=new FlyingTween(Finish,null);
		flyingTween.transform = transform;
		flyingTween.startTime = Time.realtimeSinceStartup;
		flyingTween.startX = transform.localPosition.x;
		flyingTween.startY = transform.localPosition.y;
		flyingTween.Z = startPoint.z + zOffset;
		// Scale was set to one just above, so the label starts at 2 and shrinks to 0.6 of that,
		// which is 1.2.
		flyingTween.originalScale = transform.localScale*2;
		flyingTween.finalScale = flyingTween.originalScale*0.6f;
		flyingTween.finalX = targetPoint.x;
		flyingTween.finalY = targetPoint.y;
	}

	void Finish () {
		// A SoundId of 0 means the effect plays no sound.
		if (SoundId != 0) {
			soundManager.PlayNow(SoundId);
		}
		// The object is deactivated here, not destroyed.
		gameObject.SetActive(false);
	}
	
	void Update(){
		if(flyingTween!=null){
			flyingTween.Update();
		}
	}

	public static void DisplayRewards(StatsTradeValueInfo info, Vector3 center, bool worldCoords = true){
		DisplayRewards(info, center, LayerManager.instance.layerTooltips.transform, worldCoords);
	}

	public static void DisplayRewards(StatsTradeValueInfo info, Vector3 center, Transform layer, bool worldCoords = true){
		CameraManager cameraManager = Context.Instance.GetObject<CameraManager>("cameraManager");
		HudController hud = Context.Instance.GetObject<HudController>("hudController");

		// Each positive amount spawns its own label, and zero or negative amounts spawn nothing.
		// Credits go through DisplayCreditsRewards, which picks its own layer instead of the one
		// passed in.
		if (info.XP > 0){
			Show(info.XP.ToString(), center, hud.xp.gameObject, cameraManager.main, layer, EffectId.REWARD_XP, worldCoords);
		}

		if (info.Coins > 0){
			Show(info.Coins.ToString(), center, hud.coins.gameObject, cameraManager.main, layer, EffectId.REWARD_COINS, worldCoords);
		}

		if(info.Credits > 0) {
			DisplayCreditsRewards(info.Credits, center, worldCoords);
		}
	}

	public static void DisplayCoinsRewards(int coins, Vector3 center, bool worldCoords = true){
		CameraManager cameraManager = Context.Instance.GetObject<CameraManager>("cameraManager");
		HudController hud = Context.Instance.GetObject<HudController>("hudController");
		// Rewards in world coordinates go to the tooltips layer, and UI rewards go to the popups
		// layer.
		Transform layer = worldCoords ? LayerManager.instance.layerTooltips.transform : LayerManager.instance.layerPopups.transform;

			Show(coins.ToString(), center, hud.coins.gameObject, cameraManager.main, layer, EffectId.REWARD_COINS, worldCoords);
	}

	public static void DisplayCreditsRewards(int credits, Vector3 center, bool worldCoords = true){
		CameraManager cameraManager = Context.Instance.GetObject<CameraManager>("cameraManager");
		HudController hud = Context.Instance.GetObject<HudController>("hudController");
		Transform layer = worldCoords ? LayerManager.instance.layerTooltips.transform : LayerManager.instance.layerPopups.transform;

		Show(credits.ToString(), center, hud.credits.gameObject, cameraManager.main, layer, EffectId.REWARD_CREDITS, worldCoords);
	}
}
