using System.Windows;
using Designer.Core.Entity;

/// <summary>
/// Pairs a grid cell position with its content. The desired size starts at zero until a measure
/// pass sets it.
/// </summary>
internal sealed class MeasuredItem
{
    public int Row;
    public int Column;
    public ItemLayout Content;

    private Size desiredSize;

    public MeasuredItem(int row, int column, ItemLayout content)
    {
        this.Row = row;
        this.Column = column;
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
