namespace Calnorex.Commons.Utils.Collections {
    /// <summary>
    /// Provides a way consolidating tradevalues
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IConsolidable<T> {
        /// <summary>
        /// The key used to consolidate tradevalues.
        /// </summary>
        string ConsolidationKey { get; }

        /// <summary>
        /// Consolidates the tradevalues if it doesn't exist yet.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        T Consolidate(T other);
    }
}
