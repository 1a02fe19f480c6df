/*
 * Builds a popup that lists cross-promotion rewards. Init fetches the available entries from the
 * service in the context, then clones one row from the goalDisplayer template per entry under
 * goalsLayer. Each row shows localised text, a lock icon, an icon chosen by action name, and a
 * send button. Clicking the button claims the reward, opens the matching ProfileSettings URL and
 * switches the button to its claimed look. The icon switch and GetXPromoURL recognise the same
 * four action names, so a new entry needs both changed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Commons.Services.XPromos;
using Commons.Models.XPromos;
using Commons.Utils;
using Commons.Injector;
using Calnorex.Commons.Profiles;

using FruitNinjaDebug = UnityEngine.Debug;

#pragma warning disable 0162
public class XPromoRewardsPopUp : Popup
{
	public const string PopupPrefabName = "xPromoRewardsPopup";

	public UIGrid goalsLayer;
	public GameObject goalDisplayer;

	private XPromoService xPromoService;

#region Methods
	public override void Init()
	{
		base.Init();

		xPromoService = Context.Instance.GetObject<XPromoService>("xPromoService");
		var xPromoInActions = xPromoService.GetXPromoInAvailables();

		this.CreateMissionItems(xPromoInActions);
	}
#endregion

#region Private Methods
	private void CreateMissionItems(List<XPromoIn> missionsList)
	{
		//		new GameObject instantiation of prefab @goalDisplayer
		foreach (XPromoIn xPromoIn in missionsList)
		{
			GameObject newGoal = UnityEngine.Object.Instantiate(this.goalDisplayer) as GameObject;
			// Reparenting under the grid and resetting scale and position lets the Reposition call
			// at the end lay the rows out.
			newGoal.transform.parent = goalsLayer.transform;
			newGoal.transform.localScale = Vector3.one;
			newGoal.transform.localPosition = Vector3.zero;
			
			LocaleFiller goalAction = newGoal.GetComponent<LocaleFiller>();

			// Values are lower-cased; for example, FruitNinja2 gives actionName
			// "xpromoinfruitninja2", and isLocked gives "true" or "false".
			var data = new Dictionary<string, System.Object>
			{
				{"actionName", ("xPromoIn" + xPromoIn.ActionName).ToLower() },
				{"isLocked", xPromoIn.IsLocked.ToString().ToLower() },
				{"levelUnlocked", xPromoIn.LevelUnlocked}
			};

			goalAction.Refresh(data);

			GameObject lockIcon = newGoal.GetGameObjectByName("lockIcon");
			lockIcon.SetActive(xPromoIn.IsLocked);

			UISprite icon = newGoal.GetItemByName<UISprite>("iconHolder/icon");
			string iconSpriteName = null;
			switch (xPromoIn.ActionName)
			{
			case "FruitNinja1":
				iconSpriteName = "xpromoFruitNinjaIcon1";
				break;
			case "FruitNinja2":
				iconSpriteName = "xpromoFruitNinjaIcon2";
				break;
			case "FruitNinja3":
				iconSpriteName = "xpromoFruitNinjaIcon3";
				break;
			case "FruitNinja4":
				iconSpriteName = "xpromoFruitNinjaIcon4";
				break;
			// An unknown action name only logs an error and leaves the sprite name null.
			default:
				FruitNinjaDebug.LogError("see xpromo icon.");
				break;
			}
			icon.spriteName = iconSpriteName;

			var btnSend = newGoal.GetGameObjectByName("btnSend");

			GameObject checkIcon = btnSend.GetGameObjectByName("checkIcon");
			GameObject btnSendTxt = btnSend.GetGameObjectByName("btnSendTxt");

			checkIcon.SetActive(xPromoIn.WasClaimed);
			btnSendTxt.SetActive(!xPromoIn.WasClaimed);

			// The name is stored on the button, so the handler reads it back from the clicked
			// object rather than from the loop variable.
			btnSend.GetComponent<DataComponent>().Data.Add("actionName", xPromoIn.ActionName);
			UIEventListener.Get (btnSend).onClick += (GameObject go) =>
			{
				string actionName = (string)go.GetComponent<DataComponent>().Data["actionName"];
				this.xPromoService.ClaimReward(actionName, XPromoService.XPromoType.IN);

				HTTPUtils.OpenURL(this.GetXPromoURL(actionName));

				// Shows the claimed look at once, the same look set from WasClaimed when the row
				// was built.
				checkIcon.SetActive(true);
				btnSendTxt.SetActive(false);
			};
			
			btnSend.GetComponent<UIButtonDisbale>().Enable(!xPromoIn.IsLocked);
		}
		goalsLayer.Reposition();
	}

	private string GetXPromoURL(string actionName)
	{
		switch (actionName)
		{
		case "FruitNinja1":
			return ProfileSettings.XPromoInFruitNinja1;
		case "FruitNinja2":
			return ProfileSettings.XPromoInFruitNinja2;
		case "FruitNinja3":
			return ProfileSettings.XPromoInFruitNinja3;
		case "FruitNinja4":
			return ProfileSettings.XPromoInFruitNinja4;
		}
		// This is reached only for names outside the four cases, after the click has already
		// claimed the reward.
		throw new Exception("NO URL for XPROMO " + actionName);
	}
#endregion
}
#pragma warning restore 0162
