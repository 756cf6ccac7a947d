/// <summary>
/// Four dialog identifiers with default ordinals 0 to 3.
/// </summary>
public enum DialogType
{
    Asghar,
    Houshang,
    Heydar,
    Pooldar
}
