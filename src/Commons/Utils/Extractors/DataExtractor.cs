/*
 * Resolves values from an object graph by path strings: a braced attribute path walked through
 * dictionaries or properties, then an optional parenthesised capability whose own attribute path
 * is walked on the capability object. GetValuePath parses the string into a ValuePath, GetValue
 * walks it, and the Parametizer maps capability names to types; it must be set before any
 * capability lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Commons.Models.Capabilities;
using Commons.Exceptions;

namespace Commons.Utils.Extractors {
  public class DataExtractor : IDataExtractor {

    public const string ATTRIBUTE_REGEX ="(\\{[a-zA-Z0-9&-_]+(\\.[a-zA-Z0-9&-_]+)*\\})";
    public const string CAPABILITY_REGEX = "(\\(\\w+\\.\\w+(\\.\\w+)*\\))";
    
    /// <summary>
    /// Accepts an optional attribute part followed by an optional capability part, so the empty
    /// string also passes validation.
    /// </summary>
    public static Regex COMPLETE_PATTERN = new Regex("(^(\\{[a-zA-Z0-9&-_]+(\\.[a-zA-Z0-9&-_]+)*\\})?(\\(\\w+\\.\\w+(\\.\\w+)*\\))?$|^(\\{[a-zA-Z0-9&-_]+(\\.[a-zA-Z0-9&-_]+)*\\})?$|^(\\(\\w+\\.\\w+(\\.\\w+)*\\))?$)");
    public static Regex CAPABILITY_PATTERN = new Regex(CAPABILITY_REGEX);
    public static Regex ATTRIBUTE_PATTERN = new Regex(ATTRIBUTE_REGEX);

    public IDataExtractorParametizer Parametizer { get; set; }

    public static DataExtractor GetDefault () {
      var capabilities = new Dictionary< string , System.Type > {
        { "placeable",  typeof(PlaceableDefinition)   },
        { "buyable",    typeof(IBuyable)              },
        { "stockable",  typeof(Stockable)             },
        { "taggable",   typeof(Taggable)              },
        { "storage",    typeof(Storage)               }
      };

      return new DataExtractor() {
        Parametizer = new DataExtractorParametizer() {
          Capabilities = capabilities
        }
      };
    }

    public T GetValue< T >( string regex , object target ) {
      return (T) GetValue( GetValuePath( regex ) , target );
    }

    public object GetValue( string regex , object target ) {
      return GetValue( GetValuePath( regex ) , target );
    }

    public object GetValue( ValuePath path , object target ) {
      object obj = null;

      // With an attribute part, the capability step runs on the walked result, and only if that
      // result is non-null; without one, it runs on the target itself.
      if ( path.IsFromAttribute() ) {
        obj = GetValue( path.AttributePath , target );
        if ( obj != null && path.IsFromCapability() ) {
          obj = GetValueFromCapability( path , obj );
        }
      }
      else {
        obj = GetValueFromCapability( path , target );
      }

      return obj;
    }

    public T GetValue< T >( ValuePath path , object target ) {
      var value = GetValue( path , target );
      // Null passes through the cast; a non-null value of another type throws, with the path and
      // expected type in the message.
      if ( value != null && !( value is T ) ) {
        throw new Exception( "The value " + value + " on path " + path + " is not of type: " + typeof( T ).Name );
      }
      return (T) value;
    }

    public ValuePath GetValuePath( string regex ) {
      if( !COMPLETE_PATTERN.IsMatch( regex ) ) {
        throw new InvalidPathException( regex );
      }

      var path = new ValuePath();

      // Example: "{owner.name}(stockable.count)" yields attribute segments owner and name,
      // capability stockable and capability attribute segment count, each segment passed through
      // UppercaseFirst.
      if ( ATTRIBUTE_PATTERN.IsMatch( regex ) ) {
        path.AttributePath = new List< string >();
        var attribute = GetRawValue( ATTRIBUTE_PATTERN , regex );
        if ( attribute.Contains( "." ) ) {
          path.AttributePath.AddRange( attribute.Split( '.' ).UppercaseFirst() );
        }
        else {
          path.AttributePath.Add( attribute.UppercaseFirst() );
        }
      }

      if ( CAPABILITY_PATTERN.IsMatch( regex ) ) {
        var capability = GetRawValue( CAPABILITY_PATTERN , regex );
        var capabilityPath = capability.Split( '.' );
        // The regex requires a dot, so the first segment names the capability and the rest form
        // its attribute path.
        path.Capability = capabilityPath[0];
        path.CapabilityAttributePath = new List< string >( capabilityPath.Length - 1 );
        for ( int i = 1; i < capabilityPath.Length; i++ ) {
          path.CapabilityAttributePath.Add( capabilityPath[i].UppercaseFirst() );
        }
      }
          
      return path;
    }

    private object GetValue( List< string > attributePath , object rootTarget ) {
      object target = rootTarget;

      foreach ( var attribute in attributePath ) {
        if ( target == null ) {
          return null;
        }

        // Dictionaries are indexed by the segment name, and other objects are read through
        // ReflectionHelper; a null at any step ends the walk with null.
        if ( target is IDictionary ) {
          var map = (IDictionary)target;
          target = map[attribute];
        }
        else {
          target = ReflectionHelper.GetProperty( target , attribute );
        }
      }

      return target;
    }

    private string GetRawValue( Regex regex , string value ) {
      var match = regex.Match( value );
      if( match.Success ) {
        // Trims one character from each end of the match to drop the enclosing braces or
        // parentheses.
        return value.Substring( match.Index + 1 , match.Length - 2 );
      }
      return string.Empty;
    }

    private object GetValueFromCapability( ValuePath path , object obj ) {
      // Returns null unless the object is ICapable, the name is registered, and the object reports
      // having that capability type.
      if ( obj is ICapable ) {
        var capability = this.Parametizer.GetCapability( path.Capability );
        
        if ( capability != null ) {
          var capable = (ICapable)obj;

          if ( capable.HasCapability( capability ) ) {
            return GetValue( path.CapabilityAttributePath , capable.GetCapability( capability ) );
          }
        }
      }
      return null;
    }
  }
}
