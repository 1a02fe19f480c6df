using System.Collections.Generic;
using Commons.Services.Switches;

namespace Calnorex.Commons.Services.Switches {

    /// <summary>
    /// This service gets the switches' value. If not present in DAO it gets it from the local storage.
    /// </summary>
    public interface ISwitchService {
        /// <summary>
        /// Per the class summary, a value stored in the DAO is used first, then local storage.
        /// </summary>
        bool IsEnabled(string name);

        /// <summary>
        /// The state may also report a switch as disabled or locked, not only on or off.
        /// </summary>
        SwitchState GetState(string name);

        void Set(string name, bool value);

        void UnSet(string name);

        IEnumerable<string> GetAll();

        void SaveSwitches(Dictionary<string, bool> switches);
    }
}
