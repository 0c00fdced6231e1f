/// <summary>
/// Two locale-style language identifiers, Czech first and US English second.
/// </summary>
public enum LanguageID
{
    cs_CZ,
    en_US
}
