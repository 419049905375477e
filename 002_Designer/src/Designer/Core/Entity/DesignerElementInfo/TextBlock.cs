namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of a block of text (BrushTextBlock), whose text may have several lines.
    /// </summary>
    class TextBlock : TextElementInfo<Designer.Core.Entity.TextBlock, BrushTextBlock>
    {
        public TextBlock()
            : base("TextBlock", "Text", "textblock.png", true)
        {
        }
    }
}
