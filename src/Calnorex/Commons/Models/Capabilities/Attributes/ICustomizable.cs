namespace Calnorex.Commons.Models.Capabilities.Attributes
{

    /// <summary>
    /// Customizable interface.
    /// </summary>
    public interface ICustomizable : ITransferable
    {
        /// <summary>
        /// Gets the definition.
        /// </summary>
        /// <value>The definition.</value>
        ICustomizableDefinition Definition { get; }

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        string Get(string key);

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <typeparam name="T">The type of value.</typeparam>
        /// <param name="key">Key.</param>
        T Get<T>(string key);

        /// <summary>
        /// Set the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        void Set(string key, string value);

        /// <summary>
        /// Reset the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        void Reset(string key);

        /// <summary>
        /// Resets all the attributes.
        /// </summary>
        void Clear();
    }

}
