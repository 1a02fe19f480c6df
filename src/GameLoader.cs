using System.Collections;
using Commons.Injector;
using UnityEngine;

/// <summary>
/// The start of LoadingScene. Builds the context the first time only, since the scene is loaded
/// again after a user switch, then marks itself done.
/// </summary>
public class GameLoader : MonoBehaviour
{
	public static bool Done { get; private set; }

	/// <summary>
	/// The scene services the context finds with FindObjectOfType live on one object that
	/// survives scene loads; it is made once.
	/// </summary>
	void Awake()
	{
		if (FindObjectOfType<TimerManager>() == null)
		{
			GameObject managers = new GameObject("Managers");
			DontDestroyOnLoad(managers);
			managers.AddComponent<TimerManager>();
			managers.AddComponent<GooglePlusEventManager>();
			managers.AddComponent<GUIFacebookToken>();
			DontDestroyOnLoad(new GameObject("FacebookManager", typeof(Prime31.FacebookManager)));
		}
	}

	IEnumerator Start()
	{
		Done = false;
		if (!Context.Instance.Initialized)
		{
			yield return StartCoroutine(new ContextParser().Parse());
			yield return StartCoroutine(Context.Instance.Initialize());
			Debug.LogFormat("Context built: {0} definitions", Context.Instance.definitions.Count);
		}
		Done = true;
	}
}
