using Commons.Models.Social;

using Commons.Services.Social;

using Commons.Services.Social.FacebookAdapters;

using Commons.Game.Facades;

using UnityEngine;






public class GUIUpdateFacebookToken : AbstractGUI

{

	public IAuthenticationService authenticationService;

	public GUIFacebookToken guiFacebookToken;

	public SocialNetwork editorNetwork = SocialNetwork.Anonymous;

	

	protected override void Draw ()

	{

		Hide();

	}

	

	public override void Hide ()

	{

		base.Hide ();

		this.guiFacebookToken.Hide();

	}

	

	public void OpenMenu()

	{

		OpenMenu(editorNetwork);

	}

	

	public void OpenMenu(SocialNetwork socialNetwork)

	{

		// Hiding first also hides the token screen, so Show below starts from a closed state.
		Hide();

		this.guiFacebookToken.editorNetwork = socialNetwork;

		// Removed first, so repeated opens handle each click once.
		this.guiFacebookToken.OnClick -= OnClickHandler;

		this.guiFacebookToken.OnClick += OnClickHandler;

		this.guiFacebookToken.Show();

	}

	

	/// <summary>
	/// OK stores the typed token as the editor token; OK and Cancel close the screens.
	/// </summary>
	protected void OnClickHandler(object sender, GUIButtonEventArgs e)

	{

		if (e.Buttontype == GUIButtonType.OK)

		{

			FacebookDesktopAdapter.EditorToken = this.guiFacebookToken.AccessToken;

		}

		Hide();

		OnButtonClick(e.Buttontype);

	}

}
