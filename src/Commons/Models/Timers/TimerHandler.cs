/*
 * Signature for timer callbacks, passing the firing timer and a wasPaused flag.
 */
namespace Commons.Models.Timers {
    public delegate void TimerHandler(Timer sender, bool wasPaused);
}
