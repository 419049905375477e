using System;
using System.Windows;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// An element info whose conversions and editor are given as delegates.
    /// </summary>
    class ElementInfo : AbstractElementInfo
    {
        private readonly Func<Element> create;
        private readonly Func<FrameworkElement, Element> fromControl;
        private readonly Func<Element, FrameworkElement> toControl;
        private readonly Action<UIElement, Element> update;
        private readonly Func<FrameworkElement, PropertiesEditor> editor;

        public ElementInfo(string name, string image, Type uiType, Type entityType, Func<Element> create, Func<FrameworkElement, Element> fromControl, Func<Element, FrameworkElement> toControl, Action<UIElement, Element> update, Func<FrameworkElement, PropertiesEditor> editor)
            : base(name, image, entityType, uiType)
        {
            this.create = create;
            this.fromControl = fromControl;
            this.toControl = toControl;
            this.update = update;
            this.editor = editor;
        }

        public override Element CreateFromControl(FrameworkElement c)
        {
            return fromControl(c);
        }

        public override Element CreateEntity()
        {
            return create();
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            return toControl(element);
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
            update(control, element);
        }

        public override PropertiesEditor CreateEditor(FrameworkElement control)
        {
            return editor(control);
        }
    }
}
