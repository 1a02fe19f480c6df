/*
 * Builds a Dictionary<string, T> at instantiation time, where T is the type named by className.
 * Instantiate creates the empty dictionary, looks up its Add(string, T) method and fills it from
 * entries. Each entry is either a literal converted to T or an object looked up by id. It starts
 * out non-singleton.
 */
using System;
using System.Collections.Generic;
using Commons.Utils;
using System.Reflection;

namespace Commons.Injector
{

    public class DictionaryDefinition : ObjectDefinition
    {

        public List<DictionaryEntryDefinition> entries;

        public string objectRef;

        public string propertyRef;

        public MethodInfo addMethod;


        public DictionaryDefinition()
        {
            entries = new List<DictionaryEntryDefinition>();
            singleton = false;
        }

        /// <summary>
        /// Closes the open generic over string keys and innerType, for example Dictionary&lt;,&gt;
        /// with int giving Dictionary&lt;string, int&gt;. Passing null for args selects the
        /// parameterless constructor.
        /// </summary>
        public static object CreateGeneric( Type generic, Type innerType, params object[] args )
        {
            // substitute dynamic type
            Type specificType = generic.MakeGenericType( new Type[] {typeof(string), innerType} );

            // create new instance of generic type
            return Activator.CreateInstance( specificType, args );
        }

        private MethodInfo GetAddMethod( object target, Type itemType )
        {
            return target.GetType().GetMethod( "Add", new Type[] { typeof(string), itemType } );
        }

        /// <summary>
        /// Does nothing when no matching Add method was found, so entries are dropped silently.
        /// </summary>
        private void AddItem( object list, string key, object item )
        {
            if ( addMethod != null )
            {
                addMethod.Invoke( list, new object[] {key, item} );
            }
        }

        public void SetDictionaryValues( object dictionary, Dictionary<string, object> globalReferences, Dictionary<string, object> localReferences, Type innerType )
        {
            foreach ( DictionaryEntryDefinition entry in entries )
            {
                object obj;
                if ( entry.refId == null )
                {
                    // Check system.type:
                    if ( innerType == typeof(Type) )
                    {
                        // For a Type-valued dictionary, each value is resolved as a type name,
                        // since Convert.ChangeType cannot produce a Type.
                        obj = ReflectionHelper.GetCustomType( entry.value.ToString() );
                    }
                    else
                    {
                        // Converts the XML string to the value type, for example "5" with int
                        // giving the boxed int 5.
                        obj = Convert.ChangeType( entry.value, innerType );
                    }
                }
                else
                {
                    // Local references take priority over global ones. An id found in neither
                    // makes the global indexer throw KeyNotFoundException.
                    obj = localReferences.ContainsKey( entry.refId ) ? localReferences[entry.refId] : globalReferences[entry.refId];
                }
                AddItem( dictionary, entry.key, obj );
            }
        }

        public override object Instantiate( Dictionary<string, object> globalReferences, Dictionary<string, object> localReferences )
        {
            Type innerType = ReflectionHelper.GetCustomType( className );
            object newDictionary = CreateGeneric( typeof(Dictionary<,>), innerType, null );
            addMethod = GetAddMethod( newDictionary, innerType );
            SetDictionaryValues( newDictionary, globalReferences, localReferences, innerType );
            return newDictionary;
        }


    }

}
