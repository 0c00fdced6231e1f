/// <summary>
/// Four tenure types; socage is zero and therefore the default.
/// </summary>
public enum TenureType
{
    socage,
    stewardry,
    feefarm,
    frankalmoinage
}
