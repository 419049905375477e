/*
 * Keeps an ordered list of notes and a dirty flag, and reports each flag change to the
 * DirtyChanged callback when one is set. Removing, moving, creating and touching notes mark the
 * list dirty; AddNote does not.
 */
using System;
using System.Collections.Generic;
using Designer.Core.Entity.Notes;
using System.Xml.Serialization;
using Designer.Core.Entity.Media;
using Designer.Core.Entity;

internal sealed class NoteListModel
{
    private bool isDirty;

    private List<Note> notes = new List<Note>();
    public Action<bool> DirtyChanged;

    public NoteListModel()
    {
    }

    public bool IsDirty()
    {
        return isDirty;
    }

    public void SetDirty(bool isDirty)
    {
        this.isDirty = isDirty;
        _onchange(isDirty);
    }

    public List<Note> GetNotes()
    {
        return notes;
    }

    public void AddNote(Note note)
    {
        notes.Add(note);
    }

    public void RemoveNote(Note note)
    {
        notes.Remove(note);
        this._onchange(true);
    }

    public void MoveNote(Note note, Note before)
    {
        // The index is read before removal, so it refers to the list as it was. Example: moving C
        // before A in [A, B, C] gives [C, A, B].
        int indexBefore = notes.IndexOf(before);
        notes.Remove(note);
        notes.Insert(indexBefore, note);
        this._onchange(true);
    }

    public Note CreateNote()
    {
        Note note = new Note();
        notes.Add(note);
        this._onchange(true);
        return note;
    }

    public void TouchNote(Note note)
    {
        this._onchange(true);
    }

    private void _onchange(bool isDirty)
    {
        this.isDirty = isDirty;
        if (DirtyChanged != null)
        {
            DirtyChanged(isDirty);
        }
    }
}
