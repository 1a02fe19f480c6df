using System;

namespace Calnorex.Commons.Utils.Threading {

    /// <summary>
    /// Tells a caller whether to retry or abort after an async failure.
    /// </summary>
    public enum FlowDirective {
        Retry,
        Abort
    }
    
    /// <summary>
    /// Check IsDone first, then Success, before reading Data or the error fields.
    /// </summary>
    public interface IAsyncResult<T> {
        /// <summary>
        /// Determines whether the operation succeed or not
        /// </summary>
        bool Success { get; }

        /// <summary>
        /// Determines whether the operation is done or not
        /// </summary>
        bool IsDone { get; }

        /// <summary>
        /// Error code, in case that it failed
        /// </summary>
        string ErrorCode { get; }

        /// <summary>
        /// Error message, in case that it failed
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// The data result of the operation, if any
        /// </summary>
        T Data { get; }

        /// <summary>
        /// Null when the result has no expiry time.
        /// </summary>
        DateTime? Expiration { get; }

        void FillData(T data);

        /// <summary>
        /// Sets an error message formatting it
        /// </summary>
        /// <param name="error"></param>
        /// <param name="args"></param>
        void SetErrorFormat(string error, params object[] args);

        /// <summary>
        /// Sets an error message
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        void SetError(string errorCode, string errorMessage);
    }
}
