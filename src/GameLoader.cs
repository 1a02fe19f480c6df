using System.Collections;
using Commons.Backend;
using Commons.Daos.Backend;
using Commons.Injector;
using Commons.Loading;
using Commons.Models.Settings.Parsers;
using Commons.Models.Social;
using Commons.Preferences;
using Commons.Services.Events;
using Commons.Services.Social;
using Commons.Services.Unity;
using Commons.Utils;
using UnityEngine;

/// <summary>
/// The start of LoadingScene. Loads the settings, builds the context, runs the loading tasks, signs
/// in on the first load and whenever the current user has no stored session or it has expired (a
/// user switch that logged in reloads the scene with a fresh one), then marks itself done.
/// </summary>
public class GameLoader : MonoBehaviour
{
	/// <summary>
	/// The translations version this build expects; an older download is fetched again.
	/// </summary>
	public const int I18nVersion = 2;

	public static bool Done { get; private set; }

	/// <summary>
	/// The scene services the context finds with FindObjectOfType live on one object that
	/// survives scene loads (the UI layers and the HUD under its UI Root); it is made once.
	/// </summary>
	void Awake()
	{
		if (FindObjectOfType<TimerManager>() == null)
		{
			GameObject managers = new GameObject("Managers");
			DontDestroyOnLoad(managers);
			managers.AddComponent<TimerManager>();
			managers.AddComponent<TelrilorConnector>();
			managers.AddComponent<Commons.Services.Stats.UserStatsService>();
			managers.AddComponent<CoroutineRunner>();
			managers.AddComponent<Commons.Cam.CameraManager>();
			GameObject uiRoot = new GameObject("UI Root", typeof(UIRoot));
			uiRoot.transform.parent = managers.transform;
			uiRoot.AddComponent<Commons.Managers.LayerManager>();
			new GameObject("PopupHolder", typeof(PopupHolder)).transform.parent = managers.transform;
			managers.AddComponent<PopupManager>();
			managers.AddComponent<Commons.Controllers.ScreenController>();
			managers.AddComponent<MarketController>();
			uiRoot.AddComponent<HudController>();
			managers.AddComponent<SoundManager>();
			managers.AddComponent<AmbientSounds>();
			managers.AddComponent<Commons.Managers.EffectsManager>();
			managers.AddComponent<TutorialManager>();
			managers.AddComponent<GooglePlusEventManager>();
			managers.AddComponent<GUIFacebookToken>();
			managers.AddComponent<GUIUpdateFacebookToken>();
			DontDestroyOnLoad(new GameObject("FacebookManager", typeof(Prime31.FacebookManager)));
			DontDestroyOnLoad(new GameObject("MoPubEventManager", typeof(MoPubEventManager)));
		}
	}

	IEnumerator Start()
	{
		Done = false;
		if (!Context.Instance.Initialized)
		{
			yield return StartCoroutine(new SettingsParser().Parse());
			yield return StartCoroutine(new ContextParser().Parse());
			yield return StartCoroutine(Context.Instance.Initialize());
			Debug.LogFormat("Context built: {0} definitions", Context.Instance.definitions.Count);
		}
		LoadingContainerTask loading = new LoadingContainerTask();
		loading.CoroutineRunner = Context.Instance.GetObject<ICoroutineRunner>("coroutineRunner");
		loading.EventService = Context.Instance.GetObject<IEventService>("eventService");
		if (GamePrefs.I18nVersion < I18nVersion)
		{
			// A failed download leaves upgradeVersion at 0, so it is tried again on the next start.
			loading.AddTask("i18n", new UpgradeI18nTask()).OnComplete(() => GamePrefs.I18nVersion = UpgradeI18nTask.upgradeVersion);
		}
		bool loaded = false;
		loading.Complete += (sender, e) => loaded = true;
		loading.Start();
		while (!loaded)
		{
			yield return null;
		}
		Session session = Context.Instance.GetObject<ISessionDao>("sessionDao").Get();
		if (!signedIn || session == null || session.IsExpired())
		{
			signedIn = true;
			yield return StartCoroutine(SignIn());
		}
		Done = true;
	}

	static bool signedIn;

	/// <summary>
	/// Logs in again with the current user's credentials, or with a new or stored anonymous
	/// account when there is no current user. A failure is logged and the start goes on.
	/// </summary>
	IEnumerator SignIn()
	{
		IAuthenticationService auth = Context.Instance.GetObject<IAuthenticationService>("authenticationService");
		Credentials current = auth.GetCurrentCredentials();
		AsyncResult<Credentials> signIn = current != null ? new AsyncResult<Credentials>(current) : auth.Authenticate(SocialNetwork.Anonymous);
		while (signIn.HasPendingResult)
		{
			yield return null;
		}
		if (signIn.HasData)
		{
			signIn = auth.AuthenticateWithCredentials(signIn.Data);
			while (signIn.HasPendingResult)
			{
				yield return null;
			}
		}
		if (signIn.HasError)
		{
			Debug.LogWarningFormat("Sign-in failed: {0}", signIn.Error);
		}
	}
}
