/*
 * Creation states for an object: not yet created, creation still underway, or created.
 */
namespace Calnorex.Commons.Injection.Definitions {
    public enum ObjectCreationState {
        NotCreated, InProgress, Created
    }
}
