/*
 * Builds a List<T> at instantiation time, where T is the type named by className. Instantiate
 * creates the empty list, looks up its Add(T) method and fills it from items. Each item is either
 * converted from a literal value or fetched by id, local references first, then global. It starts
 * out non-singleton.
 */
using System;
using System.Collections.Generic;
using Commons.Utils;
using System.Reflection;

namespace Commons.Injector 
{

    public class ListDefinition : ObjectDefinition
    {

        public List<ListItemDefinition> items;

        public string objectRef;

        public string propertyRef;

        public MethodInfo addMethod;


        public ListDefinition()
        {
            items = new List<ListItemDefinition>();
            singleton = false;
        }

        /// <summary>
        /// Closes the open generic over innerType, for example List&lt;&gt; with int giving
        /// List&lt;int&gt;. Passing null for args selects the parameterless constructor.
        /// </summary>
        public static object CreateGeneric( Type generic, Type innerType, params object[] args )
        {
            // substitute dynamic type
            Type specificType = generic.MakeGenericType( innerType );
            // create new instance of generic type
            return Activator.CreateInstance( specificType, args );
        }

        private MethodInfo GetAddMethod( object target, Type itemType )
        {
            return target.GetType().GetMethod( "Add", new Type[] {itemType} );
        }

        private void AddItem( object list, object item )
        {
            // Without a matching Add method, items are skipped silently rather than raising an
            // error.
            if ( addMethod != null )
            {
                addMethod.Invoke( list, new object[] {item} );
            }
        }

        public void SetListValues( object list, Dictionary<string, object> globalReferences, Dictionary<string, object> localReferences, Type innerType )
        {
            foreach ( ListItemDefinition item in items )
            {
                object obj;
                // Only a null refId takes the literal branch. The ListItemDefinition constructor
                // sets refId to empty rather than null, so an item whose refId is never reassigned
                // is looked up as a reference.
                if ( item.refId == null )
                {
                    obj = Convert.ChangeType( item.value, innerType );
                }
                else
                {
                    obj = localReferences.ContainsKey( item.refId ) ? localReferences[item.refId] : globalReferences[item.refId];
                }
                AddItem( list, obj );
            }
        }

        public override object Instantiate( Dictionary<string, object> globalReferences, Dictionary<string, object> localReferences )
        {
            Type innerType = ReflectionHelper.GetCustomType( className );
            object newList = CreateGeneric( typeof(List<>), innerType, null );
            addMethod = GetAddMethod( newList, innerType );
            SetListValues( newList, globalReferences, localReferences, innerType );
            return newList;
        }
    }

}
