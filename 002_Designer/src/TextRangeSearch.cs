/*
 * Holds a text element with a from and a to offset, of which only the end can change after
 * construction.
 */
using System.Windows.Documents;

internal sealed class TextRangeSearch
{
    private System.Windows.Documents.TextElement textElement;
    private int from;
    private int to;

    public TextRangeSearch(TextElement textElement, int from, int to)
    {
        this.textElement = textElement;
        this.from = from;
        this.to = to;
    }

    public TextElement GetTextElement()
    {
        return this.textElement;
    }

    public int GetFrom()
    {
        return this.from;
    }

    public int GetTo()
    {
        return this.to;
    }

    public void SetTo(int to)
    {
        this.to = to;
    }

}
