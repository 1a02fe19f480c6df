/*
 * Internal generic source that returns a value of T from Provide, which takes no arguments.
 */
namespace Calnorex.Commons.Providers {
    internal interface IDataProvider<T> {
        T Provide();
    }
}
