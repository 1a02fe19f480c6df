/*
 * Reads the injector context from two sections in turn as a coroutine and reports progress through
 * NumObjects and TotalObjects. Both sections are loaded first so their object counts can be summed
 * before any parsing starts. Each section's own parse enumerator is then driven, and its yielded
 * values are passed on. When GamePrefs.Test is set, the resulting definitions in Context.Instance
 * are checked for reference errors.
 */
using System;
using System.Collections;
using Commons.Injector;
using System.Collections.Generic;
using Commons.Resource;
using UnityEngine;
using Commons.Preferences;

namespace Commons.Injector
{
    public class ContextParser
    {
        public int NumObjects { get; private set; }
        public int TotalObjects { get; private set; }

        public  IEnumerator Parse()
        {
            ContextSectionParser [] sectionParsers = {
                    new ContextSectionParser("Data/context"),
                    new ContextSectionParser("Data/context-mobile"),
            };

            foreach (ContextSectionParser sectionParser in sectionParsers) {
                sectionParser.Load();
                yield return null;
            }

            // Totals are summed only after both loads, e.g. sections of 40 and 5 objects give 45.
            foreach (ContextSectionParser sectionParser in sectionParsers) {
                TotalObjects += sectionParser.TotalObjects;
            }

            yield return null;

            foreach (ContextSectionParser sectionParser in sectionParsers) {
                // NumObjects is a running total: the section's own count is added to where the
                // previous section ended. With 40 objects in the first section, the second
                // section's fifth object shows 45.
                int initialNum = NumObjects;
                IEnumerator enumerator = sectionParser.Parse();
                
                while (enumerator.MoveNext()) {
                    NumObjects  = initialNum + sectionParser.NumObjects;
                    yield return enumerator.Current;    
                }
            }
            if (GamePrefs.Test) {
                Validate();
            }
            yield return null;
        }

        /// <summary>
        /// Walks every constructor argument and property that names a reference, and throws on the
        /// first rule broken. A reference to an existing definition must not be lazy, and its
        /// target must be global or in the referrer's scope. A missing target is allowed only when
        /// the reference is lazy.
        /// </summary>
        private void Validate()
        {
            foreach (ObjectDefinition objDef in Context.Instance.definitions.Values)
            {
                if (objDef.ctorDef != null) {
                    foreach (CtorParamDefinition ctorParamDef in objDef.ctorDef.parameters.Values) {
                        if (ctorParamDef.refId != null) {
                            ObjectDefinition refObj;
                            if (Context.Instance.definitions.TryGetValue(ctorParamDef.refId, out refObj)) {
                                if (ctorParamDef.lazy) {
                                    throw new Exception("Object " + ctorParamDef.refId + " should not be in context, its referenced by "
                                                        + objDef.id + " as lazy");
                                }
                                string otherScope = refObj.scope;
                                // For example, a "menu" object may refer to a "global" or another
                                // "menu" object but not to a "game" one. A global object that
                                // refers to any scoped object also fails.
                                if (otherScope != Context.GlobalScope && otherScope != objDef.scope) {
                                    throw new Exception("Object " + objDef.id + " (" + objDef.scope + ") reference object " +
                                                        ctorParamDef.refId + " (" + otherScope + ") from a different scope");
                                }
                            } else {
                                if (!ctorParamDef.lazy) {
                                    throw new Exception("Missing object " + ctorParamDef.refId + " referenced by " + objDef.id);
                                }
                            }
                        }
                    }
                }

                // Properties follow the same rules as constructor arguments.
                foreach (PropertyDefinition propDef in objDef.properties.Values)
                {
                    if (propDef.refId != null) {
                        ObjectDefinition refObj;
                        if (Context.Instance.definitions.TryGetValue(propDef.refId, out refObj)) {
                            if (propDef.lazy) {
                                throw new Exception("Object " + propDef.refId + " should not be in context, its referenced by "
                                    + objDef.id + " as lazy");
                            }
                            string otherScope = refObj.scope;
                            if (otherScope != Context.GlobalScope && otherScope != objDef.scope) {
                                throw new Exception("Object " + objDef.id + " (" + objDef.scope + ") reference object " +
                                    propDef.refId + " (" + otherScope + ") from a different scope");
                            }
                        } else {
                            if (!propDef.lazy) {
                                throw new Exception("Missing object " + propDef.refId + " referenced by " + objDef.id);
                            }
                        }
                    }
                }
            }
        }
    }


}
