/*
 * Delegate that receives the concrete Sound type, not an ISound.
 */
namespace Commons.Managers.Sounds {
	public delegate void SoundHandler(Sound sound);
}
