using System.Collections.Generic;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;

namespace Commons.Models.Settings
{
	/// <summary>
	/// Every item definition read by the settings parsers, by code.
	/// </summary>
	public class ItemSettings : ISettings
	{
		private readonly Dictionary<int, ItemDefinition> items;

		public ItemSettings(Dictionary<int, ItemDefinition> items)
		{
			this.items = items;
		}

		/// <summary>
		/// Returns null for an unknown code.
		/// </summary>
		public ItemDefinition GetItemDefinition(int code)
		{
			ItemDefinition definition;
			items.TryGetValue(code, out definition);
			return definition;
		}

		/// <summary>
		/// The definitions whose Taggable capability has the tag.
		/// </summary>
		public List<ItemDefinition> GetItemsByTag(string tag)
		{
			List<ItemDefinition> result = new List<ItemDefinition>();
			foreach (ItemDefinition definition in items.Values)
			{
				ITaggable taggable = definition.GetCapability<ITaggable>();
				if (taggable != null && taggable.HasTag(tag))
				{
					result.Add(definition);
				}
			}
			return result;
		}
	}
}
