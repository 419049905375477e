/*
 * Generic element info shared by the horizontal and vertical lines. E is the line entity and U the
 * line view, and both are created through their parameterless constructors. Only thickness is
 * carried between them, and each subclass supplies a default width and height for new lines.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class Line<E, U> : AbstractElementInfo
		where E: global::Designer.Core.Entity.Line<E>, new()
		where U: global::Designer.Controls.EntityView.AbstractLine, new()
	{
		int initial_width;
		int initial_height;

		public Line(string name, string image, Type entityType, Type uiType, int initial_width, int initial_height)
			: base(name, image, entityType, uiType)
		{
			this.initial_width = initial_width;
			this.initial_height = initial_height;
		}
 
		public override Element CreateFromControl(FrameworkElement c)
		{
			U view = (U)c;

			E entity = new E();
			// The cast to int drops any fraction; a view thickness of 2.7 becomes 2 on the entity.
			entity.Thickness = (int)view.Thickness;
			return entity;
		}

        public override Element CreateEntity()
		{
			E l = new E();
			// New lines start one unit thick and take their size from the values passed to the
			// constructor.
			l.Thickness = 1;
			l.Width = initial_width;
			l.Height = initial_height;
			return l;
		}

		public override FrameworkElement CreateControlFromEntity(Element element)
		{
			E entity = (E)element;
			U view = new U();
			view.Thickness = entity.Thickness;
			return view;
		}

		public override void UpdateControlFromEntity(UIElement control, Element element)
		{
			E entity = (E)element;
			U view = (U)control;
			view.Thickness = entity.Thickness;
		}

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
			return new global::Designer.Controls.Properties.LineHorizontal(control);
		}
	}
}
