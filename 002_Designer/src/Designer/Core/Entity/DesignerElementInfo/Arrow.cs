namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of the block arrow, a shape with no settings beyond its size and no editor.
    /// </summary>
    class Arrow : ElementInfo
    {
        public Arrow()
            : base("Arrow", "arrow.png", typeof(global::Designer.Controls.EntityView.Arrow), typeof(Designer.Core.Entity.Arrow),
                () => new Designer.Core.Entity.Arrow { Width = 43, Height = 63 },
                control => new Designer.Core.Entity.Arrow(),
                element => new global::Designer.Controls.EntityView.Arrow(),
                (control, element) => { },
                control => null)
        {
        }
    }
}
