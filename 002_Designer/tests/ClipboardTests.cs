using System.Linq;
using Designer.Core.Entity;
using Xunit;

// Copy and paste within the project (issue 15).
public class ClipboardTests
{
    [Fact]
    public void TheClipboardHoldsTheElementAsItWasWhenCopied()
    {
        // Copy (SelectionManager.CopySelection) and paste (PasteCommand) through the same-project converter.
        var converter = new SameProjectPasteStrategy(null);
        var label = new Label { X = 10, Text = "a" };
        object copied = converter.FromElement(label);
        label.X = 50;
        label.Text = "b";
        Label pasted = (Label)converter.ToElement(copied);
        Assert.Equal(10, pasted.X);
        Assert.Equal("a", pasted.Text);
    }
}
