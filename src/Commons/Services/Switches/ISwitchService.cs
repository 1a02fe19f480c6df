/*
 * Named switches: tests whether one is enabled, reads its SwitchState, sets or unsets a value, and
 * lists all names.
 */
using System.Collections.Generic;

namespace Commons.Services.Switches
{
    public interface ISwitchService
    {
        bool IsEnabled(string name);

        SwitchState GetState(string name);

        void Set(string name, bool value);

        void UnSet(string name);

        IEnumerable<string> GetAll();
    }
}
