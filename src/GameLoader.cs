using System.Collections;
using Commons.Injector;
using Commons.Models.Settings.Parsers;
using UnityEngine;

/// <summary>
/// The start of LoadingScene. Loads the settings and builds the context the first time only,
/// since the scene is loaded again after a user switch, then marks itself done.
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
		Done = true;
	}
}
