namespace Calnorex.Commons.Models.Stats {
    /*
     * Enables disabling stats modification
     * eg: for transactional operations
     */
    public interface ILifecycle {
        /// <summary>
        /// Apply commits the pending changes; HasChanges tells whether there are any left to
        /// commit.
        /// </summary>
        void Apply();
        bool HasChanges();
    }
}
