using System;

namespace Designer.Core.Entity
{
    /// <summary>
    /// A picture element; Path is read from the place Place names.
    /// </summary>
    [Serializable]
    public class Image : Element
    {
        public enum ImagePlace
        {
            Pack,
            Internal,
            CommonResources
        }

        public bool ResizeProportionally { get; set; }
        public string Path { get; set; }
        public ImagePlace Place { get; set; }
    }
}
