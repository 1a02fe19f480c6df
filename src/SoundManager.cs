using System.Collections.Generic;
using Commons.Managers.Sounds;
using Commons.Models.Definitions;
using UnityEngine;

/// <summary>
/// Plays the sounds of the sound settings by id. Each sound plays on its own child object, with
/// the clip "Sounds/&lt;name&gt;", and the object is destroyed once the sound completes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public string SettingsPath { get; set; }

	private Dictionary<int, SoundDefinition> definitions = new Dictionary<int, SoundDefinition>();

	private bool muted;

	public void Init()
	{
		TextAsset settings = (TextAsset) Resources.Load(SettingsPath, typeof(TextAsset));

		if (settings == null)
		{
			Debug.LogWarning("SoundManager: no sound settings at " + SettingsPath);
			return;
		}

		foreach (SoundDefinition definition in SoundDefinition.Parse(settings.text))
		{
			definitions[definition.Id] = definition;
		}
	}

	/// <summary>
	/// Muting silences the sounds playing and those played later.
	/// </summary>
	public bool Muted
	{
		get { return muted; }
		set
		{
			muted = value;
			foreach (Sound sound in GetComponentsInChildren<Sound>())
			{
				if (muted) sound.MuteSound(); else sound.UnmuteSound();
			}
		}
	}

	/// <summary>
	/// Returns the sound started, or null for an unknown id.
	/// </summary>
	public Sound PlayNow(int soundId)
	{
		SoundDefinition definition;

		if (!definitions.TryGetValue(soundId, out definition))
		{
			Debug.LogWarning("SoundManager: unknown sound " + soundId);
			return null;
		}

		GameObject go = new GameObject("Sound " + definition.Name);
		go.transform.parent = transform;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = (AudioClip) Resources.Load("Sounds/" + definition.Name, typeof(AudioClip));

		Sound sound = go.AddComponent<Sound>();
		sound.Definition = definition;
		sound.OnComplete += (s) => Destroy(s.gameObject);

		if (muted)
		{
			sound.MuteSound();
		}

		sound.Play();
		return sound;
	}
}
