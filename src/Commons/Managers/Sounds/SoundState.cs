/*
 * Internal playback states of a sound; Completed is kept separate from Stopped.
 */
namespace Commons.Managers.Sounds {
	enum SoundState {
		Playing,
		Pausing,
		Stopped,
		Completed
	}
}
