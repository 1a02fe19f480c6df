/*
 * Maps capability names to types for the data extractor, returning null for unknown names;
 * Capabilities must be assigned before any lookup.
 */
using System;
using System.Collections.Generic;

namespace Commons.Utils.Extractors {
  public class DataExtractorParametizer : IDataExtractorParametizer {
    public DataExtractorParametizer () {

    }
    public Dictionary<string, Type> Capabilities { get; set; }
    public Type GetCapability( string name ) {
      Type capability;
      if( Capabilities.TryGetValue( name, out capability ) ) {
        return capability;
      }

      return null;
    }
  }
}
