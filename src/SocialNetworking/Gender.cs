/*
 * Three values, Male, Female and Other, implicitly numbered zero to two.
 */
namespace SocialNetworking
{
	public enum Gender {
		Male,
		Female,
		Other
	};
}
