/// <summary>
/// How a property panel sizes its container after the values are applied.
/// </summary>
public enum SizeOption
{
    NoResize,
    Resize,
    OptimizeLength
}
