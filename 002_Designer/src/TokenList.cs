/*
 * Splits a text into measured items for layout, using a position that persists between calls.
 * SetText must come first, because it sets the text and puts the position back to zero.
 */
using System.Collections.Generic;

internal sealed class TokenList
{
    private string text;

    private int position;

    private List<MeasuredItem> items = new List<MeasuredItem>();
    public TokenList()
    {
    }

    public List<MeasuredItem> GetItems()
    {
        return this.items;
    }

    public void SetText(string text)
    {
        this.text = text;
        this.position = 0;
    }

    /// <summary>
    /// Splits from the current position into newline, space and word items with start and end
    /// offsets. For example "ab  c\r\nd" gives Word(0,2), Space(2,3), Space(3,4), Word(4,5),
    /// NewLine(5,7) and Word(7,8). The position is left at the end, so a second call without
    /// SetText returns false with an empty list.
    /// </summary>
    public bool Tokenize()
    {
        this.items.Clear();
        while (this.position < this.text.Length)
        {
            int start = this.position;
            if ((this.text[this.position] == '\r') || (this.text[this.position] == '\n'))
            {
                this.position++;
                // Takes \r\n as one newline item, while a lone \r or \n is one character.
                if ((this.text[start] == '\r') && (this.position < this.text.Length) && (this.text[this.position] == '\n'))
                {
                    this.position++;
                }
                this.items.Add(new MeasuredItem(start, this.position, ItemLayout.NewLine));
            }
            else if (this.text[this.position] == ' ')
            {
                this.position++;
                this.items.Add(new MeasuredItem(start, this.position, ItemLayout.Space));
            }
            else
            {
                // A word runs up to the next space or line break, so tabs and other characters
                // belong to the word.
                while (((this.position < this.text.Length) && (this.text[this.position] != ' ')) && ((this.text[this.position] != '\r') && (this.text[this.position] != '\n')))
                {
                    this.position++;
                }
                this.items.Add(new MeasuredItem(start, this.position, ItemLayout.Word));
            }
        }
        return (this.items.Count != 0);
    }
}
