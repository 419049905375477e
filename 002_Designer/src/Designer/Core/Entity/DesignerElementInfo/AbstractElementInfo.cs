using System;
using System.Windows;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Base of the element infos: holds the library name, icon and the entity and view types; each
    /// info converts between its entity and its view and opens its editor.
    /// </summary>
    abstract class AbstractElementInfo : IElementInfo
    {
        protected AbstractElementInfo(string name, string image, Type entityType, Type uiType)
        {
            Name = name;
            Image = image;
            EntityType = entityType;
            UIType = uiType;
        }

        public string Name { get; private set; }
        public string Image { get; private set; }
        public Type EntityType { get; private set; }
        public Type UIType { get; private set; }

        public abstract Element CreateFromControl(FrameworkElement c);
        public abstract Element CreateEntity();
        public abstract FrameworkElement CreateControlFromEntity(Element element);
        public abstract void UpdateControlFromEntity(UIElement control, Element element);
        public abstract PropertiesEditor CreateEditor(FrameworkElement control);
    }
}
