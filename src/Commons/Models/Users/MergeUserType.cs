/*
 * Declares a three-value enum of merge user kinds.
 */
namespace Commons.Models.Users
{
	public enum MergeUserType
	{
		/// <summary>
		/// First member, so it is value 0 and the default.
		/// </summary>
		UNDEFINED,

		LOCAL,

		SOCIAL
	}
}
