using System;
using Calnorex.Commons.Models.Incidents;

namespace Calnorex.Commons.Services.Incidents {
    /// <summary>
    /// Records incidents by code; the strategy overloads record only when the strategy accepts the
    /// last occurrence time.
    /// </summary>
    public interface IIncidentService {
        /// <summary>
        /// Registers a new incident happened.
        /// </summary>
        /// <param name="code">The incident code.</param>
        /// <param name="info">The incident info.</param>
        void Save(string code, string info);

        /// <summary>
        /// Registers a new incident happened delegating the decision
        /// of when it should happen or not to an IncidentStrategy
        /// </summary>
        /// <param name="code"></param>
        /// <param name="info"></param>
        /// <param name="strategy"></param>
        void Save(string code, string info, IncidentStrategy strategy);

        /// <summary>
        /// Registers a new incident delegating the decision
        /// of when it should happen or not to an IncidentStrategy
        /// and providing a wrapper<T> delegate for obtaining info when it happens
        /// </summary>
        /// <param name="code"></param>
        /// <param name="getInfo"></param>
        /// <param name="strategy"></param>
        void Save(string code, Func<string> getInfo, IncidentStrategy strategy);
    }
}
