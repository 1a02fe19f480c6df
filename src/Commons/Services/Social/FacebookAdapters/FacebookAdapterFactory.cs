namespace Commons.Services.Social.FacebookAdapters
{
	public class FacebookAdapterFactory
	{
		public FacebookAdapterFactory()
		{
		}

		/// <summary>
		/// The platform chooses: the mobile adapter on a device, the desktop adapter (the editor
		/// token) elsewhere.
		/// </summary>
		public static IFacebookAdapter Create()
		{
			if(UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer)
			{
				return new FacebookDesktopAdapter();
			}
			return new FacebookMobileAdapter();
		}
	}
}
