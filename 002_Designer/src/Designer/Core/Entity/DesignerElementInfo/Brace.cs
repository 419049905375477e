namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of the curly brace, a shape with no settings beyond its size and no editor.
    /// </summary>
    class Brace : ElementInfo
    {
        public Brace()
            : base("Brace", "brace.png", typeof(global::Designer.Controls.EntityView.Brace), typeof(Designer.Core.Entity.Brace),
                () => new Designer.Core.Entity.Brace { Width = 120, Height = 20 },
                control => new Designer.Core.Entity.Brace(),
                element => new global::Designer.Controls.EntityView.Brace(),
                (control, element) => { },
                control => null)
        {
        }
    }
}
