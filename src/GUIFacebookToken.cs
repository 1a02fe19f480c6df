using Commons.Services.Social;

using Commons.Services.Social.FacebookAdapters;

using Commons.Models.Social;

using UnityEngine;

using Commons.Game.Facades;





/// <summary>
/// Token screen: shows the stored editor token for editorNetwork in its field; the screen that
/// opened it stores the field's text when OK is pressed.
/// </summary>
public class GUIFacebookToken : AbstractGUI

{

	public SocialFacade socialFacade;

	private string accessToken = string.Empty;

	public SocialNetwork editorNetwork = SocialNetwork.Anonymous;

	

	/// <summary>
	/// Fills the field with the stored token, so it can be checked or changed.
	/// </summary>
	protected override void Draw ()

	{

		accessToken = FacebookDesktopAdapter.EditorToken;

	}

	/// <summary>
	/// The text of the token field.
	/// </summary>
	public string AccessToken

	{

		get { return accessToken; }

		set { accessToken = value; }

	}

}
