/*
 * Copies dictionary entries into a target, letting later sources overwrite earlier keys and
 * skipping null sources.
 */
using System.Collections;
using System.Collections.Generic;

namespace Commons.Utils {
  public static class DictionaryExtensions {

    public static void Append< K , V >( this IDictionary< K , V > me , params IDictionary< K , V >[] others ) {
      foreach( IDictionary< K , V > other in others ) {
        if( other != null ) {
          foreach( var pair in other ) {
            me[pair.Key] = pair.Value;
          }
        }
      }
    }

    public static T MergeLeft< T , K , V >( this T me , params IDictionary< K, V >[] others ) where T : IDictionary< K , V >, new() {
      // For a reference type default(T) is null, so a new T is built. Copying me before others
      // lets the others win on shared keys.
      var newMap = default(T) != null ? default(T) : new T();

      newMap.Append( me );
      newMap.Append( others );

      return newMap;
    }

  }

}
