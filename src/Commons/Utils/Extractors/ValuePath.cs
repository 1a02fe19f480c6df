using System.Collections.Generic;

namespace Commons.Utils.Extractors {
  /// <summary>
  /// A parsed value path: the attribute names to follow from the target ({order.product.name}
  /// gives Order, Product, Name), then optionally a capability name and the attribute names to
  /// follow inside that capability ((buyable.cost) gives buyable and Cost).
  /// </summary>
  public class ValuePath {
    public List< string > AttributePath { get; set; }

    public string Capability { get; set; }

    public List< string > CapabilityAttributePath { get; set; }

    public bool IsFromAttribute() {
      return AttributePath != null && AttributePath.Count > 0;
    }

    public bool IsFromCapability() {
      return !string.IsNullOrEmpty( Capability );
    }

    public override string ToString() {
      var text = IsFromAttribute() ? "{" + string.Join( ".", AttributePath.ToArray() ) + "}" : string.Empty;
      if ( IsFromCapability() ) {
        text += "(" + Capability + "." + string.Join( ".", CapabilityAttributePath.ToArray() ) + ")";
      }
      return text;
    }
  }
}
