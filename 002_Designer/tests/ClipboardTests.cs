using System.Linq;
using Designer.Core.Entity;
using Xunit;

// Copy and paste within the project.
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

    [Fact]
    public void PastedCopiesOfAGroupFormANewGroupAndUngroupedOnesStayUngrouped()
    {
        Label a = new Label { ZIndex = 1, GroupId = 1 }, b = new Label { ZIndex = 2, GroupId = 1 }, c = new Label { ZIndex = 3 };
        var page = new ElementCollection();
        Element[] copies = new Element[] { a, b, c }.Select(e => e.Clone()).ToArray();
        foreach (Element e in new Element[] { a, b, c }.Concat(copies)) { e.ZIndex = page.GetNextZIndex(); page.Add(e); }
        // PasteCommand, after the copies are placed (ElementViewManager.AddElementView adds them to the page).
        LayoutService groups = page.GetLayoutService();
        groups.AddToNewGroups(copies);
        Assert.Equal(new Element[] { a, b }, groups.GetGroupedElements(new Element[] { a }).OrderBy(e => e.ZIndex));
        Assert.Equal(copies.Take(2), groups.GetGroupedElements(new[] { copies[1] }).OrderBy(e => e.ZIndex));
        Assert.NotEqual(1, copies[0].GroupId);
        Assert.Equal(0, copies[2].GroupId);
    }
}
