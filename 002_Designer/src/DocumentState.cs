/*
 * Holds one document's editable state: elements, notes, undo history, canvas size and scroll
 * offsets. A modified flag combines the note store's dirty flag with the undo manager's changes. A
 * change event from either store triggers a recomputation, and listeners are told only when the
 * combined value flips. LoadDocument copies a document's size, elements and notes in, and
 * CreateDocument builds a new document from the current state.
 */
using System;
using System.Collections.Generic;
using Designer.Core.Entity;
using Designer.Core.Entity.Notes;

sealed class DocumentState
{
    private UndoRedoManager undoStack;
    private ElementCollection elementStore;
    private NoteListModel noteStore;
    private DesignSurface.SurfaceServices services;

    /// <summary>
    /// These defaults stay until LoadDocument overwrites the size; the scroll offsets are never
    /// read from or written to a Document.
    /// </summary>
    private double width = 800;
    private double height = 600;
    private double offsetX = 0;
    private double offsetY = 0;

    /// <summary>
    /// This is the cached combined flag; because it starts false, listeners first hear only when
    /// something becomes modified.
    /// </summary>
    private bool hasAnyUndo = false;
    private Action<bool> hasAnyUndoChangedAction;

    public DocumentState()
    {
        elementStore = new ElementCollection();
        undoStack = new UndoRedoManager(null);
        noteStore = new NoteListModel();

        undoStack.AddChangedListener(UpdateHasAnyUndo);
        noteStore.DirtyChanged += NoteStoreDirtyChanged;
    }

    public void AddModifiedListener(Action<bool> hasAnyUndoChangedAction)
    {
        this.hasAnyUndoChangedAction += hasAnyUndoChangedAction;
    }

    public void RemoveModifiedListener(Action<bool> hasAnyUndoChangedAction)
    {
        this.hasAnyUndoChangedAction -= hasAnyUndoChangedAction;
    }

    public double GetCanvasWidth()
    {
        return width;
    }

    public void SetCanvasWidth(double value)
    {
        this.width = value;
    }

    public double GetCanvasHeight()
    {
        return this.height;
    }

    public void SetCanvasHeight(double value)
    {
        this.height = value;
    }

    public double GetScrollX()
    {
        return this.offsetX;
    }

    public void SetScrollX(double value)
    {
        this.offsetX = value;
    }

    public double GetScrollY()
    {
        return this.offsetY;
    }

    public void SetScrollY(double value)
    {
        this.offsetY = value;
    }

    /// <summary>
    /// The dirty value passed in is ignored, and the combined flag is recomputed from both stores.
    /// </summary>
    private void NoteStoreDirtyChanged(bool hasAnyUndo)
    {
        UpdateHasAnyUndo(null, null);
    }

    private void UpdateHasAnyUndo(object sender, EventArgs e)
    {
        bool hasAnyUndo = noteStore.IsDirty() || undoStack.HasChanges();

        if (this.hasAnyUndo != hasAnyUndo)
        {
            this.hasAnyUndo = hasAnyUndo;

            if (this.hasAnyUndoChangedAction != null)
            {
                this.hasAnyUndoChangedAction(hasAnyUndo);
            }
        }
    }

    /// <summary>
    /// The stores are not cleared first, so loading into a non-empty state appends to what is
    /// already there.
    /// </summary>
    public void LoadDocument(Document document)
    {
        width = document.Width;
        height = document.Height;

        foreach (Element element in document.Elements)
        {
            this.elementStore.Add(element);
        }
        foreach (Note note in document.Notes)
        {
            this.noteStore.AddNote(note);
        }
    }

    public Document CreateDocument()
    {
        Document document = new Document();

        document.SetSize(width, height);
        
        document.Elements = elementStore.GetElements();
        document.Notes = noteStore.GetNotes();

        return document;
    }

    public UndoRedoManager GetUndoStack()
    {
        return this.undoStack;
    }

    public ElementCollection GetElementStore()
    {
        return this.elementStore;
    }

    public DesignSurface.SurfaceServices GetServices()
    {
        return this.services;
    }

    public void SetServices(DesignSurface.SurfaceServices value)
    {
        this.services = value;
    }

    public IEnumerable<Note> GetNotes()
    {
        return this.noteStore.GetNotes();
    }

    public NoteListModel GetNoteStore()
    {
        return this.noteStore;
    }

    /// <summary>
    /// This clears undo history and note dirtiness but keeps the elements, notes, size and scroll
    /// offsets.
    /// </summary>
    public void Reset()
    {
        this.undoStack.Clear();
        this.noteStore.SetDirty(false);
    }
}
