using System.Windows;
using Designer.Core.Entity;

/// <summary>
/// Pairs a token's start and end offsets in the text with its kind. The desired size starts at
/// zero until a measure pass sets it.
/// </summary>
internal sealed class MeasuredItem
{
    public int Start;
    public int End;
    public ItemLayout Content;

    private Size desiredSize;

    public MeasuredItem(int start, int end, ItemLayout content)
    {
        this.Start = start;
        this.End = end;
        this.Content = content;
        this.desiredSize = new Size();
    }

    public Size GetDesiredSize()
    {
        return this.desiredSize;
    }

    public void SetDesiredSize(Size desiredSize)
    {
        this.desiredSize = desiredSize;
    }
}
