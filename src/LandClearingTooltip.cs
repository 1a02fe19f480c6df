/*
 * Shows a countdown tooltip for a land-clearing action. Init fills in the icon, title and cost,
 * and subscribes to input changes, the market opening and popups being shown, any of which closes
 * the tooltip. Each frame, Update shows the remaining time, advances the progress bar, and closes
 * the tooltip after five seconds on screen or when the countdown reaches zero. Closing removes the
 * handlers from the shared controllers before destroying the object.
 */
using UnityEngine;
using Commons.Controllers;
using Commons.Locale;
using Commons.Managers;
using Commons.Utils;

public class LandClearingTooltip : MonoBehaviour {

	public event BasicEventHandler OnAccelerate;

	/// <summary>
	/// Seconds the tooltip stays on screen whatever the countdown says; Init resets timer to this.
	/// </summary>
	private const float MAX_TIMER = 5f;
	public UISprite icon;
	public UISlider progressBar;
	public UIMagicLabel title;
	public UIMagicLabel time;
	public UIMagicLabel accelerateCost;
	public int _remainingSeconds;
	public float _currentTime;
	/// <summary>
	/// Realtime of the last pause; stays null until one happens, so a resume without a pause
	/// changes nothing.
	/// </summary>
	private float? lastPause = null;
	/// <summary>
	/// Full action length; the bar fills as 1 minus remaining over this, so 30 of 120 seconds left
	/// gives 0.75.
	/// </summary>
	private float totalTime;
	private ScreenController screenController;
	private I18n i18n;
	private AtlasManager atlasManager;
	private MarketController marketController;
	public PopupManager popupManager;
	private float timer;

	public void Awake(){
		this.screenController = Commons.Injector.Context.Instance.GetObject<ScreenController>("screenController");
		this.i18n = Commons.Injector.Context.Instance.GetObject<I18n>("i18n");
		this.atlasManager = Commons.Injector.Context.Instance.GetObject<AtlasManager>("atlasManager");
		this.marketController = Commons.Injector.Context.Instance.GetObject<MarketController>("marketController");
		this.popupManager = Commons.Injector.Context.Instance.GetObject<PopupManager>("popupManager");
	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Relies on the controllers injected in Awake; seconds is the time left, which may be less
	/// than totalTime.
	/// </summary>
	public void Init(int seconds, float totalTime, string iconName, string actionName, int accelerateCostValue, string atlasName) {
		this.totalTime = totalTime;
		this.timer = MAX_TIMER;
		this._remainingSeconds = seconds;
		this._currentTime = seconds;
		this.icon.atlas = this.atlasManager.LoadAtlas("Atlases/"+ atlasName);
		this.icon.spriteName = iconName+"Icon";
		this.icon.MakePixelPerfect();
		this.icon.transform.localScale *= 0.6f;
		this.title.text = i18n [actionName];
		this.accelerateCost.text = accelerateCostValue.ToString ();
		this.screenController.input.inputChangedEvent += OnInputEvent;

		this.marketController.OnOpened += OnInputEvent;
		this.popupManager.onPopupShown += OnPopupShown;
	}

	private void OnInputEvent(System.Object sender, BasicEventArgs e) {
		DestroyToolTip ();
	}

	private void OnPopupShown(System.Object sender, BasicEventArgs e) {
		DestroyToolTip ();
	}

	private void OnAcceleratePressed(GameObject sender) {
		if(OnAccelerate != null){
			OnAccelerate(this, BasicEventArgs.Empty);
			DestroyToolTip ();
		}
	}

	/// <summary>
	/// Handlers are removed first so the shared controllers stop calling into a destroyed tooltip.
	/// </summary>
	private void DestroyToolTip() {
		this.screenController.input.inputChangedEvent -= OnInputEvent;
		
		this.marketController.OnOpened -= OnInputEvent;
		this.popupManager.onPopupShown -= OnPopupShown;
		Destroy (this.gameObject);
	}

	/// <summary>
	/// A tooltip destroyed another way, with its parent or the scene, leaves the shared controllers
	/// here.
	/// </summary>
	private void OnDestroy() {
		this.screenController.input.inputChangedEvent -= OnInputEvent;
		this.marketController.OnOpened -= OnInputEvent;
		this.popupManager.onPopupShown -= OnPopupShown;
	}

	// Update is called once per frame
	void Update () {
		if (this.time != null) {

			// Shows the value from before this frame's decrement.
			this.time.text = DateTimeHelper.FromSeconds (this._currentTime, i18n);

			this._currentTime -= Time.deltaTime;
			// Clamping to zero lets the exact equality test below succeed.
			this._currentTime = Mathf.Max (0, this._currentTime);

			this.progressBar.sliderValue = 1 - (this._currentTime / this.totalTime);

			if (this.timer > 0) {
				this.timer -= Time.deltaTime;
			} else {
				this.DestroyToolTip();
			}

			if(this._currentTime == 0){
				DestroyToolTip();
			}
		}
	}


	/// <summary>
	/// Update does not run while paused, so the paused realtime is subtracted on resume: 40 seconds
	/// left and a 15-second pause leave 25.
	/// </summary>
	private void OnApplicationPause(bool paused) {
		if(paused){
			lastPause = Time.realtimeSinceStartup;
		}else if(lastPause.HasValue){
			this._currentTime = Mathf.Max (0, this._currentTime - (Time.realtimeSinceStartup - lastPause.Value));
		}
	}
}
