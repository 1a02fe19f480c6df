/*
 * Parsed property to inject: its name, a literal or referenced id, its type and a lazy flag.
 */
using System;

namespace Commons.Injector
{

    public class PropertyDefinition
    {

        public string name;

        public object val;

        public Type type;

        public string refId;

        public bool lazy;
    }
}
