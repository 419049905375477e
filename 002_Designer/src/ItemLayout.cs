/// <summary>
/// Kind of a text token laid out by DocumentPaginator.
/// </summary>
internal enum ItemLayout
{
    NewLine,
    Space,
    Word
}
