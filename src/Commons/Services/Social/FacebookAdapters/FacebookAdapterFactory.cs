namespace Commons.Services.Social.FacebookAdapters
{
	public class FacebookAdapterFactory
	{
		public FacebookAdapterFactory()
		{
		}

		/// <summary>
		/// Always returns the mobile adapter; the desktop and null adapters are never chosen here.
		/// </summary>
		public static IFacebookAdapter Create()
		{
			return new FacebookMobileAdapter();
		}
	}
}
