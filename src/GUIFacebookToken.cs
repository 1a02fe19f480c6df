using Commons.Services.Social;

using Commons.Models.Social;

using UnityEngine;

using Commons.Game.Facades;





/// <summary>
/// Placeholder token screen; Draw hides it at once, so the stored token and network are never shown
/// or used.
/// </summary>
public class GUIFacebookToken : AbstractGUI

{

	public SocialFacade socialFacade;

	private string accessToken = string.Empty;

	public SocialNetwork editorNetwork = SocialNetwork.Anonymous;

	

	/// <summary>
	/// Closes on its first draw, so the screen never stays visible.
	/// </summary>
	protected override void Draw ()

	{

		Hide();

	}

}
