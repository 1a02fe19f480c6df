namespace Calnorex.Commons.Services.Switches {
    /// <summary>
    /// Tells where a switch value came from; DISABLED is used to report disabled switch groups.
    /// </summary>
    public enum SwitchDefined {
        LOCAL,
        DAO,
        NOTFOUND,
        /// <summary>
        /// Super hacky way of returning disabled switchgroups as form of exception
        /// </summary>
        DISABLED,
        LOCK
    }
}
