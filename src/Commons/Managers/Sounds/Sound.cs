/*
 * Drives an AudioSource on the same GameObject through Playing, Pausing, Stopped and Completed
 * states, with optional repeats, a delay before each pass and a fade-in. Definition must be set
 * before Play, since Play reads its volume, repeat count and delay. Play starts the source and the
 * DoCoroutines loop, which waits out each pass and calls Play(true) to decide whether another pass
 * follows. When none does, or the clip is missing, Complete ends the loop, marks the sound
 * completed and raises OnComplete.
 */
using Commons.Models.Definitions;
using System.Collections;
using UnityEngine;

namespace Commons.Managers.Sounds
{
	public class Sound : MonoBehaviour
	{
		public event SoundHandler OnComplete;

		SoundDefinition definition = null;
		public SoundDefinition Definition
		{
			get { return definition; }
			set
			{
				this.definition = value;
				// Each assignment resets the remaining repeat count.
				this.repeatSound = new RepeatSound(definition.Repeat);
			}
		}

		RepeatSound repeatSound;
		public float GetVolume { get { return currentVolume; } }

		SoundState currentState;
		bool isMuted;
		/// <summary>
		/// Last requested volume, kept even while muted so UnmuteSound can restore it.
		/// </summary>
		float currentVolume;

		public Sound() : base()
		{
			currentState = SoundState.Stopped;
		}

		public void MuteSound()
		{
			isMuted = true;
			GetComponent<AudioSource>().volume = 0;

		}

		public void UnmuteSound()
		{
			isMuted = false;
			GetComponent<AudioSource>().volume = currentVolume;
		}

		public bool IsPlaying()
		{
			return (currentState == SoundState.Playing);
		}

		public bool IsPausing()
		{
			return (currentState == SoundState.Pausing);
		}

		public bool IsStopped()
		{
			return (currentState == SoundState.Stopped);
		}

		public bool IsCompleted()
		{
			return (currentState == SoundState.Completed);
		}

		public void Play()
		{
			Play(false);
		}

		/// <summary>
		/// Returns whether another pass follows. With Repeat 3 the first call plays the clip. The
		/// internal calls then return true three times as the counter goes 3, 2, 1, null, and the
		/// fourth returns false, so the clip plays four times.
		/// </summary>
		protected bool Play(bool isInternal)
		{
			currentState = SoundState.Playing;
			SetVolume(definition.Volume);

			if (!isInternal)
			{
				// The source loops whenever repeats remain and no delay parts the passes; the
				// coroutine counts the passes and stops it.
				GetComponent<AudioSource>().loop = repeatSound.CanReplay() && definition.Delay == null;
				GetComponent<AudioSource>().Play();
				// Started by name, so Complete's StopCoroutine("DoCoroutines") reaches it.
				StartCoroutine("DoCoroutines");
				return true;
			}
			else
				if (repeatSound.CanReplay())
				{
					repeatSound.Replay();
					// With a delay the source does not loop, so each further pass plays it again.
					if (definition.Delay != null)
						GetComponent<AudioSource>().Play();
					return true;
				}
			return false;
		}

		public void Stop()
		{
			if (!IsPlaying())
				return;
			currentState = SoundState.Stopped;
			// Halts the repeat loop; Play starts a new one.
			StopCoroutine("DoCoroutines");
			SetVolume(0.0f);
			GetComponent<AudioSource>().Stop();
		}

		public void Pause()
		{
			if (!IsPlaying())
				return;
			currentState = SoundState.Pausing;
			// Halts the repeat loop; Play starts a new one.
			StopCoroutine("DoCoroutines");
			SetVolume(0.0f);
			GetComponent<AudioSource>().Pause();
		}

		public void SetVolume(float newVolume)
		{
			// Without a source the stored volume is left unchanged.
			if(GetComponent<AudioSource>() == null){
				Debug.LogWarning("Sound::SetVolume, trying to access null audio source.");
				return;
			}
				
			this.currentVolume = newVolume;
			if (isMuted)
			{
				GetComponent<AudioSource>().volume = 0;
			}else
			{
				GetComponent<AudioSource>().volume = currentVolume;
			}
		}

		protected IEnumerator DoCoroutines()
		{
			while (!IsCompleted())
			{
				if (IsPausing() || IsStopped())
				{
					yield break;
				}

				if (definition.Delay != null)
				{
					yield return new WaitForSeconds(definition.Delay.Value);
				}

				// With a fade time the fade-in runs alongside, and the wait is shortened by that
				// time: a 10-second clip with a 2-second fade waits 8 seconds before the next pass
				// is decided.
				if(definition.FadeTime != null && GetComponent<AudioSource>().clip != null)
				{
					StartCoroutine(DoFadeCoroutine(true, definition.FadeTime.Value));
					yield return new WaitForSeconds(this.GetComponent<AudioSource>().clip.length - definition.FadeTime.Value);
				} 
				else if (GetComponent<AudioSource>().clip != null)
				{
					yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
				}else
				{
					Debug.LogWarning("AudioClip is null");
					Complete();
					yield break;
				}
			
				// No repeats left. Stop runs while the state is still Playing, so it silences the
				// source before Complete marks the sound completed.
				if (!Play(true))
				{
					Stop();
					Complete();
				}
			}
		}
		
		protected IEnumerator DoFadeCoroutine(bool on, float time)
		{
			return DoFadeCoroutine(on, time, 0.0f);
		}

		/// <summary>
		/// Starts at initialVolume and moves currentVolume by deltaTime/time each step, so a time
		/// of 2 takes about two seconds per unit of volume. The fade-in ends once the source
		/// reaches the definition's volume, and the fade-out ends at zero.
		/// </summary>
		protected IEnumerator DoFadeCoroutine(bool enter, float time, float initialVolume)
		{
			SetVolume(initialVolume);
			if (enter)
			{
				
				while (this.GetComponent<AudioSource>().volume < definition.Volume)
				{
					currentVolume += Time.deltaTime/time;
					SetVolume(currentVolume);
					yield return new WaitForFixedUpdate();
				}
			} else
			{
				while (this.GetComponent<AudioSource>().volume > 0 )
				{
					currentVolume -= Time.deltaTime/time;
					SetVolume(currentVolume);
					yield return new WaitForFixedUpdate();
				}
			}
		}

		protected void Complete()
		{
			StopCoroutine("DoCoroutines");
			currentState = SoundState.Completed;
			if (OnComplete != null)
			{
				OnComplete(this);
			}
		}
	}

	/// <summary>
	/// Counts the remaining replays. Null means none are left, and Replay steps a count of 1 to
	/// null rather than 0.
	/// </summary>
	class RepeatSound
	{
		public int? counter;

		public RepeatSound(int? counter)
		{
			this.counter = counter;
		}

		public void Replay()
		{
			if (CanReplay())
			{
				if (counter != null && counter > 1)
					counter = counter - 1;
				else if (counter == 1)
					counter = null;
			}
		}

		public bool CanReplay()
		{
			return (counter != null);
		}
	}
}
