/*
 * One parsed constructor argument: literal or referenced id, type, position, lazy flag.
 */
using System;

namespace Commons.Injector 
{

    public class CtorParamDefinition
    {

        public object val;

        public string refId;

        public Type type;

        public int index;

        public bool lazy;
    }
}
