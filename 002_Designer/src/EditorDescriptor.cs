/// <summary>
/// The answer to the prompt to save changes.
/// </summary>
internal enum EditorDescriptor
{
    Yes,
    No,
    Cancel
}
