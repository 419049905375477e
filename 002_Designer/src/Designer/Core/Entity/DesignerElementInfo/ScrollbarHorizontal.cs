/*
 * Maps horizontal scrollbar elements, which carry only a background brush, and serves as the base
 * for the vertical scrollbar info. Reading and updating go through IBackgroundStyled instead of a
 * concrete view class. That way both scrollbar views share the same code path.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class ScrollbarHorizontal : AbstractElementInfo
    {
		public ScrollbarHorizontal()
			: base("Scrollbar", "hscroll.png", typeof(Designer.Core.Entity.ScrollbarHorizontal), typeof(global::Designer.Controls.EntityView.Scrollbar))
        {
        }

		/// <summary>
		/// Lets a subclass such as ScrollbarVertical register its own name, icon and types.
		/// </summary>
		public ScrollbarHorizontal(String name, String image, System.Type entityType, System.Type uiType)
			: base(name, image, entityType, uiType)
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			IBackgroundStyled view = (IBackgroundStyled)c;

			// The entity comes from the virtual CreateEntity, so it takes that method's default
			// size. Because of the cast, a subclass's entity must derive from ScrollbarHorizontal.
			Designer.Core.Entity.ScrollbarHorizontal entity = (Designer.Core.Entity.ScrollbarHorizontal)CreateEntity();
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.ScrollbarHorizontal l = new Designer.Core.Entity.ScrollbarHorizontal();
            l.Width = 200;
            l.Height = 20;
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			// The one-unit border is set only here, at creation.
			Designer.Controls.EntityView.Scrollbar view = new Designer.Controls.EntityView.Scrollbar() { BorderThickness = new Thickness(1) };
            UpdateControlFromEntity(view, element);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
            Designer.Core.Entity.ScrollbarHorizontal entity = (Designer.Core.Entity.ScrollbarHorizontal)element;

            IBackgroundStyled view = (IBackgroundStyled)control;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(entity.Background);
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
			return new global::Designer.Controls.Properties.ScrollbarProperties(control);
		}
    }
}
