/*
 * Declares a log sink with one write method for each severity from debug to fatal, and each method
 * takes a message and an exception.
 */
using System;

namespace Calnorex.Commons.Logging.Appenders.Adapters {
    public interface ILogAdapter {
        void WriteDebug(string message, Exception e);
        void WriteInfo(string message, Exception e);
        void WriteWarn(string message, Exception e);
        void WriteError(string message, Exception e);
        void WriteFatal(string message, Exception e);
    }
}
