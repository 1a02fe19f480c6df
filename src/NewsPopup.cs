using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A news popup built from a template name and filled with texts (title, body, button caption and
/// link) and textures by key. ActionButton is the button the player clicks.
/// </summary>
public class NewsPopup : MonoBehaviour
{
	public GameObject ActionButton;

	public string Template { get; private set; }
	public Dictionary<string, string> Parameters { get; private set; }
	public Dictionary<string, Texture> Textures { get; private set; }

	public static NewsPopup Create(string template, Dictionary<string, string> parameters, Dictionary<string, Texture> textures)
	{
		NewsPopup popup = new GameObject(template).AddComponent<NewsPopup>();
		popup.Template = template;
		popup.Parameters = parameters;
		popup.Textures = textures;
		popup.ActionButton = new GameObject("actionButton");
		popup.ActionButton.transform.parent = popup.transform;
		return popup;
	}
}
