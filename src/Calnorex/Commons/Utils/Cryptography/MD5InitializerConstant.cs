/*
 * The four standard MD5 initial state words, A to D, stored as unsigned 32-bit values.
 */
namespace Calnorex.Commons.Utils.Cryptography {
    public enum MD5InitializerConstant : uint {
        A = 0x67452301, B = 0xefcdab89, C = 0x98badcfe, D = 0x10325476
    }
}
