/*
 * Shows a Unity tooltip with an icon, a localized title, remaining time, a progress bar and an
 * accelerate cost. Awake pulls shared services from the injector context, and Init uses them to
 * fill the widgets and to subscribe to input, market-open and popup events. Update counts down
 * both the remaining time and a short idle timer. The tooltip destroys itself when time runs out,
 * when a popup shows, or after accelerate fires. It also closes after idle timeout, on input, or
 * when the market opens, but only with auto-close on. DestroyToolTip and OnDestroy both detach the
 * handlers.
 */
using Commons.Controllers;
using Commons.Game.Facades;
using Commons.Locale;
using Commons.Managers;
using Commons.Utils;

using UnityEngine;
using Commons.Injector;

public class CropTooltip : MonoBehaviour
{

	public event BasicEventHandler OnAccelerate;

	public void Awake()
	{
		this.screenController = Context.Instance.GetObject<ScreenController>("screenController");
		this.i18n = Context.Instance.GetObject<I18n>("i18n");
		this.marketController = Context.Instance.GetObject<MarketController>("marketController");
		this.atlasManager = Context.Instance.GetObject<AtlasManager>("atlasManager");
		this.popupManager = Context.Instance.GetObject<PopupManager>("popupManager");
	}

	private void Start()
	{
	}

	/// <summary>
	/// Forwards with an accelerate cost of zero.
	/// </summary>
	public void Init(float seconds, float totalTime, ItemTradeValueInfo reward, string atlasName)
	{
		this.Init(seconds, totalTime, reward, 0, atlasName);
	}

	public void SetAutoClose(bool autoClose)
	{
		this._autoClose = autoClose;
	}

	public void HideAccelerateBtn()
	{
		this.accelerateButton.gameObject.SetActive(false);
	}

	public void Init(float seconds, float totalTime, string atlasName, string iconName, string titleKey, int accelerateCostValue)
	{
		this.totalTime = totalTime;
		// The idle timer always starts at MAX_TIMER seconds; once it reaches zero the tooltip
		// closes, but only while auto-close is on.
		this.timer = MAX_TIMER;
		this._currentTime = seconds;
		this.icon.atlas = this.atlasManager.LoadAtlas("Atlases/" + atlasName);
		this.icon.spriteName = iconName;
		this.icon.MakePixelPerfect();
		// Applied after MakePixelPerfect, so a 100-pixel sprite ends up 60 pixels wide.
		this.icon.transform.localScale *= 0.6f;
		this.title.text = this.i18n[titleKey];
		this.accelerateCost.text = accelerateCostValue.ToString();
		// Input changes and market opening share OnInputEvent, so both obey auto-close, while
		// popups close the tooltip regardless.
		this.screenController.input.inputChangedEvent += this.OnInputEvent;
		this.marketController.OnOpened += this.OnInputEvent;
		this.popupManager.onPopupShown += this.OnPopupShown;
	}

	public void Init(float seconds, float totalTime, ItemTradeValueInfo reward, int accelerateCostValue, string atlasName)
	{
		// The title key is lowercased, so type "Seed" with name "Wheat" gives "seed.name.wheat".
		this.Init(seconds, totalTime, reward.atlasName, reward.iconName, reward.type.ToLower() + ".name." + reward.name.ToLower(), accelerateCostValue);
	}

	private void OnInputEvent(object sender, BasicEventArgs e)
	{
		if (this._autoClose) 
		{
			this.DestroyToolTip();	
		}
	}

	private void OnPopupShown(object sender, BasicEventArgs e)
	{
		this.DestroyToolTip();
	}

	private void OnAcceleratePressed(GameObject sender)
	{
		// With no subscriber, pressing accelerate does nothing and the tooltip stays open.
		if (this.OnAccelerate != null)
		{
			this.OnAccelerate(this, BasicEventArgs.Empty);
			this.DestroyToolTip();
		}
	}

	private void DestroyToolTip()
	{
		this.screenController.input.inputChangedEvent -= this.OnInputEvent;
		this.marketController.OnOpened -= this.OnInputEvent;
		this.popupManager.onPopupShown -= this.OnPopupShown;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// A tooltip destroyed another way, with its parent or the scene, leaves the shared controllers
	/// here.
	/// </summary>
	private void OnDestroy()
	{
		this.screenController.input.inputChangedEvent -= this.OnInputEvent;
		this.marketController.OnOpened -= this.OnInputEvent;
		this.popupManager.onPopupShown -= this.OnPopupShown;
	}

	private void Update()
	{
		// The time label gates all countdown logic; without it nothing ticks or closes.
		if (this.time != null)
		{
			this.time.text = DateTimeHelper.FromSeconds(this._currentTime, this.i18n);
			this._currentTime -= Time.deltaTime;
			this._currentTime = Mathf.Max(0f, this._currentTime);
			// Fills with the elapsed fraction: totalTime 60 and 15 seconds left give 0.75.
			this.progressBar.sliderValue = 1f - this._currentTime / this.totalTime;
			if (this.timer > 0f)
			{
				this.timer -= Time.deltaTime;
			}
			else if (this._autoClose)
			{
				this.DestroyToolTip();
			}
			// An exact comparison holds here because the value above is clamped to zero.
			if (this._currentTime == 0f)
			{
				this.DestroyToolTip();
			}
		}
	}

	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			// Time.realtimeSinceStartup keeps running during a pause, unlike Time.deltaTime.
			// Pausing at 100 and resuming at 130 removes 30 seconds on resume.
			this.lastPause = Time.realtimeSinceStartup;
		}
		else if (this.lastPause.HasValue)
		{
			this._currentTime -= Time.realtimeSinceStartup - this.lastPause.Value;
			this._currentTime = Mathf.Max(0f, this._currentTime);
		}
	}
	private const float MAX_TIMER = 5f;
	public UISprite icon;
	public UISlider progressBar;
	public UIMagicLabel title;
	public UIMagicLabel time;
	public UIMagicLabel accelerateCost;
	public UIButtonMessage accelerateButton;
	/// <summary>
	/// Remaining seconds, clamped at zero after each Update or resume.
	/// </summary>
	public float _currentTime;

	private float totalTime;

	private ScreenController screenController;

	private I18n i18n;

	private MarketController marketController;

	private AtlasManager atlasManager;

	public PopupManager popupManager;

	/// <summary>
	/// Idle countdown; only closes the tooltip when auto-close is on.
	/// </summary>
	private float timer;

	private bool _autoClose = true;

	private float? lastPause = null;
}
