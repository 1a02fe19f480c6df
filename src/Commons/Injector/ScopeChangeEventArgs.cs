using System;

namespace Commons.Injector {

    /// <summary>
    /// Event args describing a change from one scope to another.
    /// </summary>
    public class ScopeChangeEventArgs : EventArgs {
        /// <summary>
        /// Stores the scope names as given. Nothing is validated.
        /// </summary>
        public ScopeChangeEventArgs ( string oldScope, string newScope ) {
            OldScope = oldScope;
            NewScope = newScope;
        }

        /// <summary>
        /// The scope being left.
        /// </summary>
        /// <value>The name of the scope.</value>
        public string OldScope { get; protected set; }

        /// <summary>
        /// The new scope being entered.
        /// </summary>
        /// <value>The name of the scope.</value>
        public string NewScope { get; protected set; }

    }
}
