using System.Linq;
using System.Windows;
using Designer.Core.Collection;
using Designer.Core.Entity;
using Designer.Core.Entity.Media;
using Designer.Core.Entity.Notes;
using Xunit;

// The page's elements, their groups, the notes of a page and the undo history.
public class ModelTests
{
    static ElementCollection Page(params Element[] elements)
    {
        var page = new ElementCollection();
        foreach (Element e in elements) page.Add(e);
        return page;
    }

    [Fact]
    public void GroupingSelectsTheWholeGroupAndUngroupingTakesItApart()
    {
        Label a = new Label { ZIndex = 1 }, b = new Label { ZIndex = 2 }, c = new Label { ZIndex = 3 };
        LayoutService groups = Page(a, b, c).GetLayoutService();
        groups.AddToNewGroup(new Element[] { a, b });
        Assert.Equal(new Element[] { a, b }, groups.GetGroupedElements(new Element[] { b }).OrderBy(e => e.ZIndex));
        Assert.Equal(new Element[] { c }, groups.GetGroupedElements(new Element[] { c }));
        groups.Ungroup(new Element[] { a, b });
        Assert.Equal(new Element[] { b }, groups.GetGroupedElements(new Element[] { b }));
        Assert.Equal(0, a.GroupId + b.GroupId);
    }

    [Fact]
    public void LoadedGroupsKeepTheirIdsAndANewGroupTakesAnotherOne()
    {
        Label a = new Label { ZIndex = 1, GroupId = 1 }, b = new Label { ZIndex = 2, GroupId = 1 }, c = new Label { ZIndex = 3 };
        ElementCollection page = Page(a, b, c);
        page.GetLayoutService().AddToNewGroup(new Element[] { c });
        Assert.NotEqual(1, c.GroupId);
        Assert.Equal(2, page.GetLayoutService().GetGroupedElements(new Element[] { a }).Count());
        page.Remove(b);
        Assert.Equal(new Element[] { a }, page.GetLayoutService().GetGroupedElements(new Element[] { a }));
    }

    [Fact]
    public void AClickPicksTheSmallestElementUnderThePointAndATurnedOneByItsOutline()
    {
        Label big = new Label { Width = 200, Height = 200, ZIndex = 2 }, small = new Label { X = 10, Y = 10, Width = 20, Height = 20, ZIndex = 1 };
        Label bar = new Label { X = 300, Width = 100, Height = 10, ZIndex = 3, AngleDegree = 90 };
        ElementCollection page = Page(big, small, bar);
        Assert.Same(small, page.GetElementAt(new Point(15, 15)));
        Assert.Same(big, page.GetElementAt(new Point(150, 150)));
        Assert.Same(bar, page.GetElementAt(new Point(350, 40)));
        Assert.Null(page.GetElementAt(new Point(310, 5)));
    }

    [Fact]
    public void NotesAreAddedMovedChangedAndRemovedAndMarkThePageModified()
    {
        var notes = new NoteListModel();
        bool? modified = null;
        notes.DirtyChanged = d => modified = d;
        Note a = notes.CreateNote(), b = notes.CreateNote(), c = notes.CreateNote();
        Assert.True(modified);
        notes.SetDirty(false);
        notes.MoveNote(c, a);
        Assert.Equal(new[] { c, a, b }, notes.GetNotes());
        Assert.True(modified);
        notes.SetDirty(false);
        notes.TouchNote(b);
        Assert.True(notes.IsDirty());
        notes.RemoveNote(a);
        Assert.Equal(new[] { c, b }, notes.GetNotes());
    }

    [Fact]
    public void TheHistoryKeepsTheLast1024StepsAndANewStepDropsTheRedoneOnes()
    {
        var history = new RingBuffer<int>(1024);
        for (int i = 1; i <= 1030; i++) history.Add(i);
        var undone = new System.Collections.Generic.List<int>();
        while (history.HasItems()) { undone.Add(history.Peek()); history.MoveBack(); }
        Assert.Equal(Enumerable.Range(7, 1024).Reverse(), undone);
        history.MoveForward();
        history.MoveForward();
        history.Add(2000);
        Assert.Equal(2000, history.Peek());
        history.MoveBack();
        Assert.Equal(8, history.Peek());
        history.MoveBack();
        history.MoveBack();
        Assert.False(history.HasItems());
    }

    [Fact]
    public void ANewStepAfterEverythingIsUndoneStartsAFreshHistory()
    {
        var history = new RingBuffer<int>(1024);
        history.Add(1);
        history.Add(2);
        history.MoveBack();
        history.MoveBack();
        history.Add(3);
        Assert.Equal(3, history.Peek());
        history.MoveBack();
        Assert.False(history.HasItems());
    }

    [Fact]
    public void AnEditOfAnElementIsRecordedForUndoOnlyWhereItChangedSomething()
    {
        // The steps of the property editor (CanvasInteraction.ApplyStateChanges); undoing needs the canvas (WPF).
        var history = new UndoRedoManager(null);
        var label = new Label { Text = "a", Foreground = new SolidBrush(255, 1, 2, 3), Width = 50, Height = 20 };
        Element before = label.Clone();
        var size = new MoveResizeChange(history, label);
        Element same = label.Clone();
        Assert.Null(ElementDiffChange.CreateIfChanged(history, label, before, same));
        Assert.True(size.MatchesState(history, same));
        Label edited = (Label)label.Clone();
        edited.Text = "b";
        edited.Width = 60;
        ElementDiffChange change = ElementDiffChange.CreateIfChanged(history, label, before, edited);
        Assert.NotNull(change);
        Assert.False(size.MatchesState(history, edited));
        history.Push(change);
        Assert.True(history.CanUndo() && history.HasChanges());

        var list = new CheckboxList { Items = new ListE<CheckboxListItem> { new CheckboxListItem("x", false, false) } };
        Element listBefore = list.Clone();
        Assert.Null(ElementDiffChange.CreateIfChanged(history, list, listBefore, list.Clone()));
        ((CheckboxList)listBefore).Items[0].IsChecked = true;
        Assert.NotNull(ElementDiffChange.CreateIfChanged(history, list, listBefore, list));
    }
}
