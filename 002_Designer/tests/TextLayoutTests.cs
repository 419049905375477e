using System.Linq;
using Xunit;

// The words, spaces and line breaks a note's text is laid out in on PDF pages.
public class TextLayoutTests
{
    static ItemLayout[] Kinds(TokenList tokens)
    {
        return tokens.GetItems().Select(i => i.Content).ToArray();
    }

    [Fact]
    public void ANoteSplitsIntoWordsSpacesAndLineBreaksOnce()
    {
        const string text = "Log in  now\r\n\r\nend";
        var tokens = new TokenList();
        tokens.SetText(text);
        Assert.True(tokens.Tokenize());
        Assert.Equal(new[] { ItemLayout.Word, ItemLayout.Space, ItemLayout.Word, ItemLayout.Space, ItemLayout.Space, ItemLayout.Word,
            ItemLayout.NewLine, ItemLayout.NewLine, ItemLayout.Word }, Kinds(tokens));
        MeasuredItem now = tokens.GetItems()[5];
        Assert.Equal("now", text.Substring(now.Start, now.End - now.Start));
        Assert.False(tokens.Tokenize());
    }

    [Fact]
    public void EachLoneLineFeedIsALineBreak()
    {
        var tokens = new TokenList();
        tokens.SetText("a\n\nb\rc");
        tokens.Tokenize();
        Assert.Equal(new[] { ItemLayout.Word, ItemLayout.NewLine, ItemLayout.NewLine, ItemLayout.Word, ItemLayout.NewLine, ItemLayout.Word }, Kinds(tokens));
    }

    // The PDF export lays out each note's text; a note added and never typed in is empty text.
    [Fact]
    public void ANoteNeverTypedInIsLaidOutAsNoText()
    {
        var tokens = new TokenList();
        tokens.SetText(new NoteListModel().CreateNote().Text);
        Assert.False(tokens.Tokenize());
    }
}
