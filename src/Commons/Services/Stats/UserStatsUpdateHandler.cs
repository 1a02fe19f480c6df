/*
 * Event handler signature for stats updates, typed with plain EventArgs.
 */
using System;
namespace Commons.Services.Stats
{
    public delegate void UserStatsUpdateHandler(object sender, EventArgs e);
}
