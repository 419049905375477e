using System.Windows;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of the block arrow, a shape with no settings beyond its size and no editor.
    /// </summary>
    class Arrow : AbstractElementInfo
    {
        public Arrow()
            : base("Arrow", "arrow.png", typeof(Designer.Core.Entity.Arrow), typeof(global::Designer.Controls.EntityView.Arrow))
        {
        }

        public override Element CreateFromControl(FrameworkElement c)
        {
            return new Designer.Core.Entity.Arrow();
        }

        public override Element CreateEntity()
        {
            Designer.Core.Entity.Arrow entity = new Designer.Core.Entity.Arrow();
            entity.Width = 43;
            entity.Height = 63;
            return entity;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            return new global::Designer.Controls.EntityView.Arrow();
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
