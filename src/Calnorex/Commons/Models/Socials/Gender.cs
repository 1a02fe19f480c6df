/*
 * Gender values for social models, with Unknown alongside Male and Female.
 */
namespace Calnorex.Commons.Models.Socials {
    public enum Gender {
        Male,
        Female,
        Unknown
    }
}
