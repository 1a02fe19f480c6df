namespace Calnorex.Commons.Injection {
    /// <summary>
    /// Simple interface to describe that an object requires an IInjectionContext to be able to execute.
    /// </summary>
    public interface IContextAware {
        /// <summary>
        /// When true, the object cannot run without an injection context being supplied first.
        /// </summary>
        bool RequiresContext { get; }
    }
}
