using System.Collections.Generic;

namespace Calnorex.Commons.Services.Attributes {
    /// <summary>
    /// Item attributes are kept as string pairs of key and value per integer item id.
    /// </summary>
    public interface IAttributeService {
        /// <summary>
        /// Gets the attributes of the given item.
        /// </summary>
        /// <param name="itemId">Id of the item.</param>
        /// <returns>Attributes as a dictionary of 'key'->'value'. </returns>
        Dictionary<string, string> GetAttributes(int itemId);

        /// <summary>
        /// Sets an attribute to a given item.
        /// </summary>
        /// <param name="itemId">In of the item.</param>
        /// <param name="key">Key to set.</param>
        /// <param name="value">Value to set into the key.</param>
        void SetAttribute(int itemId, string key, string value);

        /// <summary>
        /// Sets a list of attributes given a list of 'key'->'value'.
        /// </summary>
        /// <param name="itemId">Id of the item.</param>
        /// <param name="attributes">List of 'key'->'value' </param>
        void SetAttributes(int itemId, Dictionary<string, string> attributes);

        /// <summary>
        /// Sets an attribute to the initial value of the attribute and state
        /// </summary>
        /// <param name="itemId">Id of the item.</param>
        /// <param name="keys">Keys that will be reset to initial status</param>        
        void ResetAttributes(int itemId, string[] keys);

        /// <summary>
        /// Removes all the attributes associated to an item
        /// </summary>
        /// <param name="itemId">Id of the item.</param>
        void ClearAttributes(int itemId);
    }
}
