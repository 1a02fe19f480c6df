/*
 * Reports the name of the social network on the current credentials, or "unknown" when none exist.
 * This class never raises Changed itself.
 */
using Commons.Models.Social;
using Commons.Services.Social;

namespace Commons.Models.Actions
{
	public class GASocialNetworkDimensionProvider : IGADimensionProvider
	{
		private const string UNKNOWN = "unknown";

		public IAuthenticationService AuthenticationService;

		public event GADimensionChangeDelegate Changed;
	
		public string Provide()
		{
			Credentials credentials = AuthenticationService.GetCurrentCredentials();
			if(credentials == null)
			{
				return UNKNOWN;
			}

			return credentials.Network.Name;
		}
	}
}
