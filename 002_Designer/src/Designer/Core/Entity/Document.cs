using System;
using System.Collections.Generic;
using Designer.Core.Entity.Notes;

namespace Designer.Core.Entity
{
    /// <summary>
    /// A page or user control as stored in the project file: its size, elements and notes.
    /// </summary>
    [Serializable]
    public class Document
    {
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>
        /// The serializer is told every element type under this name.
        /// </summary>
        public List<Element> Elements { get; set; } = new List<Element>();

        public List<Note> Notes { get; set; } = new List<Note>();

        public void SetSize(double width, double height)
        {
            Width = width;
            Height = height;
        }
    }
}
