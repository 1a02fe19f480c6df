using Commons.Utils.Extractors;
using System;
namespace Calnorex.Commons.Extractors {
    /// <summary>
    /// Reads nested values out of an object by path; the string overloads take a path in text form
    /// and the ValuePath overloads take one already parsed.
    /// </summary>
    public interface IDataExtractor {
        /// <summary>
        /// Extracts a dinamic value from the given object
        /// given the path to the value in it
        /// </summary>
        /// <param name="path">The path to the value. The format is defined in the ValuePathParser class.</param>
        /// <param name="obj">The object to extract the value from.</param>
        /// <returns></returns>
        object GetValue(string path, object obj);

        /// <summary>
        /// Extracts a value from the given object
        /// given the path to the value in it
        /// </summary>
        /// <typeparam name="T">The type of the returning value</typeparam>
        /// <param name="path">The path to the value. The format is defined in the ValuePathParser class.</param>
        /// <param name="obj">The object to extract the value from.</param>
        /// <returns></returns>
        T GetValue<T>(string path, object obj);

        /// <summary>
        /// Extracts a dinamic value from the given object given the value path instance.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        object GetValue(ValuePath path, object obj);

        /// <summary>
        /// Extracts a dinamic value from the given object given the value path instance.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        T GetValue<T>(ValuePath path, object obj);

        /// <summary>
        /// Generates a value path instance from the given string.
        /// </summary>
        /// <param name="regex"></param>
        /// <returns></returns>
        ValuePath GetValuePath(string regex);
    }

    /// <summary>
    /// Resolves a capability name to the Type it stands for.
    /// </summary>
    public interface IDataExtractorParametizer {
        Type GetCapability(string name);
    }
}
