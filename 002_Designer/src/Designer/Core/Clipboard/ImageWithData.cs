using System;

namespace Designer.Core.Clipboard
{
    /// <summary>
    /// A package picture on the clipboard together with its PNG bytes, so it can be pasted into
    /// another project.
    /// </summary>
    [Serializable]
    internal sealed class ImageWithData
    {
        private byte[] data;

        public ImageWithData(Designer.Core.Entity.Image image, byte[] data)
        {
            Image = image;
            this.data = data;
        }

        public Designer.Core.Entity.Image Image { get; private set; }

        public byte[] GetData()
        {
            return data;
        }
    }
}
