/*
 * Kinds of JSON value, with integers and floats kept as separate kinds.
 */
namespace Calnorex.Commons.Utils.Json {
    public enum JSONValueType {
        String,
        Float,
        Integer,
        Object,
        Array,
        Boolean,
        Null
    }
}
