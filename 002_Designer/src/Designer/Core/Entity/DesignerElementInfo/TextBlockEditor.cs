namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of a multi-line text area; it starts 150 by 60.
    /// </summary>
    class TextBlockEditor : TextElementInfo<Designer.Core.Entity.TextBlockEditor, global::Designer.Controls.EntityView.TextBlockEditor>
    {
        public TextBlockEditor()
            : base("TextBlockEditor", "", "textarea.png", true)
        {
        }

        public override Element CreateEntity()
        {
            Element entity = base.CreateEntity();
            entity.Width = 150;
            entity.Height = 60;
            return entity;
        }
    }
}
