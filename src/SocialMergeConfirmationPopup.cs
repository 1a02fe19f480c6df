using System.Collections.Generic;
using Commons.Backend;
using Commons.Injector;
using Commons.Models.Stats;
using Commons.Models.Users;
using Commons.Services.Social;

/// <summary>
/// Opened when the server says the login's identity belongs to another account. Its two views show
/// this device's account (with its local stats) and the other account; the player keeps this
/// device's account, carrying its progress to the login, or switches to the other one, dropping
/// it. Either choice logs in again with that merge action.
/// </summary>
public class SocialMergeConfirmationPopup : Popup
{
	public const string PopupPrefabName = "socialMergeConfirmationPopup";

	public LocaleFiller deviceAccount;
	public LocaleFiller otherAccount;

	public MergeUsersDefinition MergeUsersDef { get; set; }

	public override void Init()
	{
		base.Init();
		deviceAccount.Refresh(new Dictionary<string, object>
		{
			{ "telrilorId", MergeUsersDef.TargetTelrilorId },
			{ "xp", MergeUsersDef.LocalStats.GetStat<IStat>(StatUnit.Xp).Value },
			{ "coins", MergeUsersDef.LocalStats.GetStat<IStat>(StatUnit.Coins).Value }
		});
		otherAccount.Refresh(new Dictionary<string, object> { { "telrilorId", MergeUsersDef.TelrilorId } });
	}

	/// <summary>
	/// The keep button's message.
	/// </summary>
	private void OnKeepPressed()
	{
		Login(MergeAction.SwitchAccounts(MergeUsersDef.TargetTelrilorId));
	}

	/// <summary>
	/// The switch button's message.
	/// </summary>
	private void OnSwitchPressed()
	{
		Login(MergeAction.DropSocialNetworkUser(MergeUsersDef.TargetTelrilorId));
	}

	private void Login(MergeAction mergeAction)
	{
		Context.Instance.GetObject<IAuthenticationService>("authenticationService").AuthenticateWithCredentials(MergeUsersDef.Credentials, mergeAction);
		Close();
	}
}
