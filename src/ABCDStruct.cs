/// <summary>
/// Groups four unsigned 32-bit fields, A to D, into one plain value type.
/// </summary>
internal struct ABCDStruct
{
    public uint A;
    public uint B;
    public uint C;
    public uint D;
}
