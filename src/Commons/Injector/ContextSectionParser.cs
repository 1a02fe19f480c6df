/*
 * Turns one section XML resource into object definitions registered with Context.Instance. Load
 * must run first: it reads the resource through the base parser, deserializes it into a
 * ContextDto, records TotalObjects and closes the reader. Parse then walks the deserialized
 * objects one at a time. For each object it builds an ObjectDefinition, registers it and yields,
 * so a caller can step through the work and read NumObjects for progress. Nested list and
 * dictionary properties become separate definitions under generated ids, and they are registered
 * before the object that owns them.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Commons.Injector.Dtos;
using Commons.Utils;
using Commons.Parser;


namespace Commons.Injector
{
    /// <summary>
    /// Parses section xml files and turn them into readable definitions for factory.
    /// 
    /// A section xml file contains object that have their dependencies injected by reflection. 
    /// This parser parse the xml file and return a list of ObjectDefinition. This list is then used
    /// by Context to instantiate and inject dependencies.
    /// </summary>
    /// 
    public class ContextSectionParser : BaseXmlParser<ContextDto>
    {

        /// <summary>
        /// Stays null until Load has run, and Parse uses that null to refuse to start.
        /// </summary>
        private ContextDto contextDto;

        public ContextSectionParser( string path )
        {
            this.Path = path;
        }

        public string Path { get; private set; }

        /// <summary>
        /// Counts the objects Parse has registered so far, for example 3 of a TotalObjects of 12
        /// after three steps.
        /// </summary>
        public int NumObjects { get; private set; }

        public int TotalObjects { get; private set; }

        /// <summary>
        /// Must be called before Parse, because it is the only place contextDto and TotalObjects
        /// are filled in.
        /// </summary>
        public void Load()
        {
            LoadFromResources( Path );
            contextDto = Deserialize();
            TotalObjects = contextDto.Objects.Count;
            // The reader can be closed here because the whole document already sits in contextDto.
            textReader.Close();
        }

        /// <summary>
        /// This is an iterator, so the not-loaded check and all parsing run on the first MoveNext,
        /// not when Parse is called.
        /// </summary>
        public IEnumerator Parse()
        {
            if ( contextDto == null )
            {
                throw new Exception( "Section " + Path + " must be loaded before parse" );
            }

            foreach ( ObjectDto objectDto in contextDto.Objects )
            {
                // The object is registered only after ParseObject returns, so any list or
                // dictionary definitions created for its properties reach Context before it does.
                Context.Instance.AddDefinition( ParseObject( objectDto ) );
                NumObjects++;
                // Yields null after every object so the caller decides when the next object is
                // parsed.
                yield return null;
            }
        }

        private ObjectDefinition ParseObject( ObjectDto objectDto )
        {
            ObjectDefinition definition = new ObjectDefinition();

            definition.id = objectDto.Id;
            definition.className = objectDto.Class;

            definition.factoryClassName = objectDto.FactoryClass;
            definition.factoryMethodName = objectDto.FactoryMethod;
            try
            {
                // Re-throws a bad generics string with the object's id attached, so the failing
                // object can be found in the section file.
                definition.factoryMethodGenerics = MapperUtils.GetCommaSeparatedTypes( objectDto.FactoryMethodGenerics );
            }
            catch ( ArgumentException ex )
            {
                throw new ArgumentException( "Error parsing factory method generics of object ID=" + objectDto.Id, "FactoryMethodGenerics", ex );
            }

            definition.singleton = objectDto.Singleton;
            definition.initMethodName = objectDto.InitMethod;
            definition.scope = objectDto.Scope;

            if ( objectDto.Constructor != null )
            {
                definition.ctorDef = ParseConstructor( objectDto.Constructor );
            }

            // Relies on id and scope being assigned above, because ParseProperty builds nested
            // definition ids from parentDef.id and copies parentDef.scope.
            if ( objectDto.Properties != null )
            {
                foreach ( PropertyDto propertyDto in objectDto.Properties )
                {
                    // Properties are keyed by name, so two property elements with the same name
                    // make Dictionary.Add throw.
                    definition.properties.Add( propertyDto.Name, ParseProperty( propertyDto, definition ) );
                }
            }

            if ( objectDto.Subscriptions != null )
            {
                foreach ( SubscriptionDto subscriptionDto in objectDto.Subscriptions )
                {
                    definition.subscriptions.Add( ParseSubscription( subscriptionDto ) );
                }
            }

            return definition;
        }

        /// <summary>
        /// Only ref children are read, so every item carries an id and no literal value.
        /// </summary>
        private ListDefinition ParseList( ListDto listDto )
        {
            ListDefinition definition = new ListDefinition();

            definition.className = listDto.Type;

            if ( listDto.References != null )
            {
                foreach ( ReferenceDto referenceDto in listDto.References )
                {
                    ListItemDefinition item = new ListItemDefinition();
                    item.refId = referenceDto.Id;
                    definition.items.Add( item );
                }
            }

            return definition;
        }

        /// <summary>
        /// Keeps each entry's key, ref and raw string value; conversion to the value type waits
        /// until DictionaryDefinition.Instantiate.
        /// </summary>
        private DictionaryDefinition ParseDictionary( DictionaryDto dictionaryDto )
        {
            DictionaryDefinition definition = new DictionaryDefinition();

            definition.className = dictionaryDto.Type;

            if ( dictionaryDto.Entries != null )
            {
                foreach ( EntryDto entryDto in dictionaryDto.Entries )
                {
                    DictionaryEntryDefinition entry = new DictionaryEntryDefinition();
                    entry.key = entryDto.Key;
                    entry.refId = entryDto.Ref;
                    entry.value = entryDto.Value;
                    definition.entries.Add( entry );
                }
            }

            return definition;
        }

        private ConstructorDefinition ParseConstructor( ConstructorDto constructorDto )
        {
            ConstructorDefinition ctorDef = new ConstructorDefinition();

            ctorDef.varArgs = constructorDto.VarArgs;

            if ( ctorDef.varArgs && constructorDto.Type != null )
            {
                ctorDef.varType = ReflectionHelper.GetCustomType( constructorDto.Type );
            }

            if ( constructorDto.Parameters != null )
            {
                foreach ( ParameterDto parameterDto in constructorDto.Parameters )
                {
                    CtorParamDefinition paramDef = ParseConstructorParam( ctorDef, parameterDto );
                    // Parameters are keyed by their index attribute, so XML order does not matter
                    // but a repeated index makes Add throw.
                    ctorDef.parameters.Add( paramDef.index, paramDef );
                }
            }

            return ctorDef;
        }

        private CtorParamDefinition ParseConstructorParam( ConstructorDefinition constructorDef, ParameterDto parameterDto )
        {
            CtorParamDefinition paramDef = new CtorParamDefinition();

            paramDef.refId = parameterDto.Ref;
            paramDef.val = parameterDto.Value;
            paramDef.index = parameterDto.Index;
            paramDef.lazy = parameterDto.Lazy;

            if ( parameterDto.Type != null )
            {
                paramDef.type = ReflectionHelper.GetCustomType( parameterDto.Type );
            }

            // Only on a var-args constructor with a resolved var-args type does an untyped
            // parameter inherit that type.
            if ( paramDef.type == null && constructorDef.varArgs && constructorDef.varType != null )
            {
                //If a type cannot be determined, use the var-args type.
                paramDef.type = constructorDef.varType;
            }

            return paramDef;
        }

        private PropertyDefinition ParseProperty( PropertyDto propertyDto, ObjectDefinition parentDef )
        {
            PropertyDefinition propDef = new PropertyDefinition();

            propDef.name = propertyDto.Name;
            propDef.lazy = propertyDto.Lazy;

            // A nested dictionary wins over a nested list, and either one ignores the property's
            // ref, value and type. Example: parent id "hud" and property "labels" give the id
            // "hud_labels_dictionary".
            if ( propertyDto.Dictionary != null )
            {
                DictionaryDefinition dictionaryDef = ParseDictionary( propertyDto.Dictionary );
                dictionaryDef.id = parentDef.id + "_" + propDef.name + "_dictionary";
                dictionaryDef.scope = parentDef.scope;
                propDef.refId = dictionaryDef.id;
                // Registered right away, so it reaches Context ahead of its parent object.
                Context.Instance.AddDefinition( dictionaryDef );
            }
            else if ( propertyDto.List != null )
            {
                ListDefinition listDef = ParseList( propertyDto.List );
                listDef.id = parentDef.id + "_" + propDef.name + "_list";
                listDef.scope = parentDef.scope;
                propDef.refId = listDef.id;
                Context.Instance.AddDefinition( listDef );
            }
            else
            {
                // Plain property: either a reference to another object's id or a literal value,
                // with an optional explicit type.
                propDef.refId = propertyDto.Ref;
                propDef.val = propertyDto.Value;

                if ( propertyDto.Type != null )
                {
                    propDef.type = ReflectionHelper.GetCustomType( propertyDto.Type );
                }
            }

            return propDef;
        }

        private SubscriptionDefinition ParseSubscription( SubscriptionDto subscriptionDto )
        {
            SubscriptionDefinition subscriptionDef = new SubscriptionDefinition();
            subscriptionDef.handler = subscriptionDto.Handler;
            // Args is "System.EventArgs" unless the XML overrides it, because the SubscriptionDto
            // constructor sets that default.
            subscriptionDef.argsType = ReflectionHelper.GetCustomType( subscriptionDto.Args );

            // Throws only when a non-empty type name fails to resolve, so a null or empty args
            // attribute just leaves argsType null.
            if ( subscriptionDef.argsType == null && !string.IsNullOrEmpty( subscriptionDto.Args ) )
            {
                throw new ArgumentException( "Cannot get arg type " + subscriptionDto.Args, "args" );
            }

            if ( subscriptionDto.Publishers != null )
            {
                foreach ( PublisherDto publisherDto in subscriptionDto.Publishers )
                {
                    PublisherDefinition publisherDef = new PublisherDefinition();
                    publisherDef.refId = publisherDto.Ref;
                    publisherDef.eventName = publisherDto.Event;
                    subscriptionDef.publishers.Add( publisherDef );
                }
            }

            return subscriptionDef;
        }

    }
}
