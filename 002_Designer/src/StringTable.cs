/// <summary>
/// Hidden strings of the program. None is decoded: each number stands for its string as the
/// placeholder "S" + number, so every place asking for the same number gets the same text.
/// </summary>
internal static class StringTable
{
    public static string ResolveString(int id)
    {
        return "S" + id;
    }
}
