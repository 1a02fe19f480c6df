/*
 * Playable sound bound to a SoundDefinition and a GameObject, with play, stop and pause, volume,
 * state queries and an OnComplete event.
 */
using Commons.Models.Definitions;
using UnityEngine;

namespace Commons.Managers.Sounds {
	public interface ISound {
		SoundDefinition Definition { get; set; }
		GameObject SoundComponent { set; get; }
		void Play();
		void Stop();
		void Pause();
		void SetVolume(float newVolume);
		void Destroy();
		bool IsPlaying();
		bool IsPausing();
		bool IsStopped();
		bool IsCompleted();
		event SoundHandler OnComplete;
	}
}
