/*
 * Event handler signature for leveling up, carrying LevelUpEventArgs.
 */
using Commons.Events;

namespace Commons.Services.Stats
{
    public delegate void LevelUpHandler(object sender, LevelUpEventArgs e);
}
