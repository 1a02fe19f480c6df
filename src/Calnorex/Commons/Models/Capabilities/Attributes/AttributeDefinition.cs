namespace Calnorex.Commons.Models.Capabilities.Attributes
{
	/// <summary>
	/// Definition of a customizable attribute (named by ICustomizableDefinition).
	/// </summary>
	public class AttributeDefinition
	{
	}
}
