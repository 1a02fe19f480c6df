using Commons.Models.Social;

using Commons.Services.Social;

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

		// Adds a new handler on every call without removing the old one, so repeated opens repeat
		// each click.
		this.guiFacebookToken.OnClick += OnClickHandler;

		this.guiFacebookToken.Show();

	}

	

	protected void OnClickHandler(object sender, GUIButtonEventArgs e)

	{

		OnButtonClick(e.Buttontype);

	}

}
