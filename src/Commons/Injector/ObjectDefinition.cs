/*
 * Holds one parsed object element and creates its instance. Instantiate first gathers constructor
 * values from ctorDef. If there is no ctorDef, it uses a cached, compiled parameterless
 * constructor. With a ctorDef and no factory method, it looks up the matching constructor by
 * reflection. When a factory method is named, it calls a static method on factoryClassName
 * instead, and the same ctorDef supplies that method's arguments. Failures are logged through
 * UnityEngine.Debug and give null rather than an exception.
 */
using System;
using System.Collections.Generic;
using Commons.Utils;
using System.Linq.Expressions;
using System.Linq;
using System.Reflection;

namespace Commons.Injector
{

    /// <summary>
    /// Represents an object element parsed from a context section xml file.
    /// </summary>
    public class ObjectDefinition
    {
        public string className;

        public string id;

        public bool singleton;

        public ConstructorDefinition ctorDef;

        public Dictionary<string, PropertyDefinition> properties;

        public List<SubscriptionDefinition> subscriptions;

        public ObjectCreationState state;

        public string initMethodName;

        public string factoryClassName;

        public string factoryMethodName;

        public Type[] factoryMethodGenerics;

        public string scope;

        public ObjectDefinition ()
        {
            state = ObjectCreationState.NotCreated;
            properties = new Dictionary<string, PropertyDefinition>();
            subscriptions = new List<SubscriptionDefinition>();
        }

        /// <summary>
        /// Shared by every definition, this cache maps a class name to a compiled delegate that
        /// calls that class's parameterless constructor, so expression compilation happens once per
        /// class.
        /// </summary>
        private static readonly Dictionary<string, Func<object>> creatorDict = new Dictionary<string, Func<object>>();

        private ConstructorInfo FindConstructor()
        {
            Type t = ReflectionHelper.GetCustomType( className );
            if ( t == null ) {
                UnityEngine.Debug.LogErrorFormat( "class '{0}' not found.", className );
                return null;
            }
            ConstructorInfo info = null;
            if ( ctorDef == null ) {
                info = t.GetConstructor( Type.EmptyTypes );
            } else {
                if ( ctorDef.varArgs ) {

                    // Var-args methods are desugared by the compiler into regular methods 
                    // whose last parameter is of the array type

                    Type[] argTypes = new Type[] {ctorDef.varType.MakeArrayType()};
                    info = t.GetConstructor( argTypes );
                } else {
                    info = t.GetConstructor( ctorDef.GetConstructorTypes() );
                }
            }
            if ( info == null ) {
                UnityEngine.Debug.LogError( "constructor with supplied params does not exists." );
                UnityEngine.Debug.Break();
            }

            return info;
        }

        private object CreateObject( object[] values )
        {
            Func<object> creator;
            // With no constructor element, the parameterless constructor is used through the
            // cached delegate. The result is null if the class cannot be resolved.
            if ( ctorDef == null ) {
                creator = GetCreator( Type.EmptyTypes );
                return creator?.Invoke();
            } else {
                Type t = ReflectionHelper.GetCustomType( className );


                ConstructorInfo info = null;
                // A var-args constructor is matched by one array parameter of varType, for example
                // varType int matching a constructor taking int[].
                if ( ctorDef.varArgs ) {

                    // Var-args methods are desugared by the compiler into regular methods 
                    // whose last parameter is of the array type

                    Type[] argTypes = new Type[] {ctorDef.varType.MakeArrayType()};
                    info = t.GetConstructor( argTypes );
                } else {
                    info = t.GetConstructor( ctorDef.GetConstructorTypes() );
                }


                if ( info != null ) {
                    return info.Invoke( values );
                } else {
                    // Logs the missing constructor and pauses the Unity editor through
                    // Debug.Break, then yields null.
                    UnityEngine.Debug.LogError( "constructor with supplied params does not exists." );
                    UnityEngine.Debug.Break();
                    return null;
                }
            }
        }

        private Func<object> GetCreator( Type[] args )
        {
            Func<object> cached;
            // The cache key is className alone, so each class keeps the first constructor compiled
            // for it. An unresolved class is never cached, so lookup and logging repeat on every
            // call.
            if ( !creatorDict.TryGetValue( className, out cached ) ) {
                var t = ReflectionHelper.GetCustomType( className );
                if ( t == null ) {
                    UnityEngine.Debug.LogErrorFormat( "class '{0}' not found.", className );
                    return null;
                }
                cached = Expression.Lambda<Func<object>>( Expression.New( t.GetConstructor( args ) ) ).Compile();
                creatorDict[className] = cached;
            }
            return cached;
        }

        private MethodInfo FindFactoryMethod()
        {
            Type t = ReflectionHelper.GetCustomType( factoryClassName );
            if ( t == null ) {
                UnityEngine.Debug.LogWarning( "factory-class \"" + factoryClassName + "\" not found." );
                return null;
            } else {
                // The factory's parameter types come from the constructor element, so a factory
                // method is matched the same way a constructor would be, with no parameters when
                // ctorDef is absent.
                MethodInfo info = t.GetMethod( factoryMethodName,
                    ctorDef != null ? ctorDef.GetConstructorTypes() : Type.EmptyTypes );

                // When generic type arguments were given, the matched method is closed over them,
                // for example "GameObject" giving Method<GameObject>.
                if ( factoryMethodGenerics.Length > 0 ) {
                    return info?.MakeGenericMethod( factoryMethodGenerics );
                } else {
                    return info;
                }
            }

        }

        /// <summary>
        ///     gets the correct parameter overload and calls that
        /// </summary>
        /// <returns>the instantiated object or null</returns>
        public virtual object Instantiate( Dictionary<string, object> globalReferences, Dictionary<string, object> localReferences )
        {
            object[] instantiatedValues = null;
            // With no global references, the constructor values come from the parameterless
            // overload; otherwise they come from the overload that resolves references against
            // both maps.
            if ( ctorDef != null ) {
                if ( globalReferences == null ) {
                    instantiatedValues = ctorDef.GetConstructorValues();
                } else {
                    instantiatedValues = ctorDef.GetConstructorValues( globalReferences, localReferences );
                }
            }
            if ( factoryMethodName == null ) {
                return CreateObject( instantiatedValues );
            } else {
                MethodInfo factoryMethod = FindFactoryMethod();
                object res;
                try {
                    // Invoked with a null target, so only a static factory method works. An
                    // instance method throws TargetException, which is logged here and gives null.
                    res = factoryMethod?.Invoke( null, instantiatedValues );
                } catch ( TargetException ex ) {
                    UnityEngine.Debug.LogErrorFormat( "Error while calling factory of '{0}': {1}", id, ex.Message );
                    res = null;
                }
                return res;
            }
        }

    }

}
