using System.Collections.Generic;
using Commons.Injector;
using UnityEngine;

/// <summary>
/// A news popup made from its template's prefab and filled with texts (title, body, button caption
/// and link) and textures by key: each label or texture named after a key shows its value.
/// ActionButton is the button the player clicks; it opens the link.
/// </summary>
public class NewsPopup : Popup
{
	public GameObject ActionButton;

	public string Template { get; private set; }
	public Dictionary<string, string> Parameters { get; private set; }
	public Dictionary<string, Texture> Textures { get; private set; }

	/// <summary>
	/// Made through the popup manager from Prefabs/Popups/&lt;template&gt; and queued to show.
	/// </summary>
	public static NewsPopup Create(string template, Dictionary<string, string> parameters, Dictionary<string, Texture> textures)
	{
		PopupManager popupManager = Context.Instance.GetObject<PopupManager>("popupManager");
		NewsPopup popup = popupManager.CreatePopup<NewsPopup>(template);
		popup.Template = template;
		popup.Parameters = parameters;
		popup.Textures = textures;
		foreach (UILabel label in popup.GetComponentsInChildren<UILabel>(true))
		{
			string text;
			if (parameters.TryGetValue(label.name, out text))
			{
				label.text = text;
			}
		}
		foreach (UITexture image in popup.GetComponentsInChildren<UITexture>(true))
		{
			Texture texture;
			if (textures.TryGetValue(image.name, out texture))
			{
				image.mainTexture = texture;
			}
		}
		popupManager.ShowPopup(popup);
		return popup;
	}

	/// <summary>
	/// The ActionButton's message.
	/// </summary>
	private void OpenLink()
	{
		HTTPUtils.OpenURL(Parameters["button.link"]);
	}
}
