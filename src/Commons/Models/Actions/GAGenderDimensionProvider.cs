/*
 * Reports the current user's gender from the authentication service's credentials as "male",
 * "female" or "unknown". Missing credentials also give "unknown".
 */
using Commons.Models.Social;
using Commons.Services.Social;

using SocialNetworking;

namespace Commons.Models.Actions
{
	public class GAGenderDimensionProvider : IGADimensionProvider
	{
		public IAuthenticationService AuthenticationService;

		private const string UNKNOWN = "unknown";
		private const string MALE = "male";
		private const string FEMALE = "female";

		public event GADimensionChangeDelegate Changed;
	
		public string Provide()
		{
			Credentials credentials = AuthenticationService.GetCurrentCredentials();
			if(credentials == null)
			{
				return UNKNOWN;
			}
			
			// Any Gender value other than Male or Female falls to the default branch and reports
			// "unknown".
			switch(credentials.Gender)
			{
			case Gender.Male:
				return MALE;
			case Gender.Female:
				return FEMALE;
			default:
				return UNKNOWN;
			}
		}
	}
}
