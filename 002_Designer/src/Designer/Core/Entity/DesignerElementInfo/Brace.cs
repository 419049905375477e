using System.Windows;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of the curly brace, a shape with no settings beyond its size and no editor.
    /// </summary>
    class Brace : AbstractElementInfo
    {
        public Brace()
            : base("Brace", "brace.png", typeof(Designer.Core.Entity.Brace), typeof(global::Designer.Controls.EntityView.Brace))
        {
        }

        public override Element CreateFromControl(FrameworkElement c)
        {
            return new Designer.Core.Entity.Brace();
        }

        public override Element CreateEntity()
        {
            Designer.Core.Entity.Brace entity = new Designer.Core.Entity.Brace();
            entity.Width = 120;
            entity.Height = 20;
            return entity;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            return new global::Designer.Controls.EntityView.Brace();
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
        }

        public override PropertiesEditor CreateEditor(FrameworkElement control)
        {
            return null;
        }
    }
}
