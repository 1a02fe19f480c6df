/*
 * Combines a capability and a dynamic capability factory with lookup of attribute definitions,
 * either by string key or as a full list.
 */
using Commons.Models.Capabilities;
using System.Collections.Generic;

namespace Calnorex.Commons.Models.Capabilities.Attributes {
    public interface ICustomizableDefinition : ICapability, IDynamicCapabilityFactory {
        bool ContainsAttribute(string key);
        AttributeDefinition GetAttribute(string key);
        IList<AttributeDefinition> GetAttributes();
    }
}
