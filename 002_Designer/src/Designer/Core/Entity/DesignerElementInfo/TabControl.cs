/*
 * Maps tab controls between entity and view; each entity TabItem holds a header text and whether
 * it is the selected tab. Reading back walks the view's WPF tab items and marks the one at
 * SelectedIndex. Writing goes through UpdateControl and the public Update, which clear the view's
 * tabs and rebuild them from the entity list. CreateControlFromEntity also falls back to a height
 * of 80 when the entity has no size.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class TabControl : AbstractElementInfo
	{
		public TabControl()
            : base("TabControl", "TabControl.ico", typeof(Designer.Core.Entity.TabControl), typeof(global::Designer.Controls.EntityView.TabControl))
		{
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Controls.EntityView.TabControl view = (Designer.Controls.EntityView.TabControl)c;

			Designer.Core.Entity.TabControl entity = new Designer.Core.Entity.TabControl();
			// Both an entity that starts with no list and one that starts with items end up with
			// an empty list here.
			if (entity.Items == null)
			{
				entity.Items = new ListE<Designer.Core.Entity.TabItem>();
			}
			else
			{
				entity.Items.Clear();
			}
			int i = 0;
			foreach (System.Windows.Controls.TabItem item in view.Items)
			{
				// The header becomes text through ToString, and the selected flag comes from
				// comparing each position with SelectedIndex. With three tabs and SelectedIndex 1,
				// the flags are false, true, false.
				entity.Items.Add(new TabItem(item.Header.ToString(), (view.SelectedIndex == i)));
				i++;
			}

            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);

			return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.TabControl l = new Designer.Core.Entity.TabControl();
			l.Items = new ListE<Designer.Core.Entity.TabItem>() { new Designer.Core.Entity.TabItem("Tab Item 1", true), new Designer.Core.Entity.TabItem("Tab Item 2", false), new Designer.Core.Entity.TabItem("Tab Item 3", false) };
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            Designer.Core.Entity.TabControl tabControl = (Designer.Core.Entity.TabControl)element;

			Designer.Controls.EntityView.TabControl view = new global::Designer.Controls.EntityView.TabControl();

            view.BackgroundBrush = BrushConverter.ToWpfBrush(tabControl.Background);
			UpdateControl(view, tabControl);

			// Only the height falls back, to 80; the width is left to the view.
			if (element.Width == 0 || element.Height == 0)
			{
				view.Height = 80;
			}
			return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
            UpdateControl((Designer.Controls.EntityView.TabControl)control, (Designer.Core.Entity.TabControl)element);
        }

		private void UpdateControl(Designer.Controls.EntityView.TabControl view, Designer.Core.Entity.TabControl data)
		{
            view.BackgroundBrush = BrushConverter.ToWpfBrush(data.Background);

            Update(view, data.Items);
		}

        public void Update(System.Windows.Controls.TabControl view, IEnumerable<global::Designer.Core.Entity.TabItem> items)
		{
			// Existing tabs are cleared first, so repeated updates do not stack duplicate tabs.
			view.Items.Clear();

			if (items != null)
			{
				int i = 0;
				foreach (global::Designer.Core.Entity.TabItem item in items)
				{
					view.Items.Add(new System.Windows.Controls.TabItem() { Header = item.Text });

					// The last checked item wins: if items 0 and 2 are both checked, SelectedIndex
					// ends at 2. With none checked, SelectedIndex is not set here.
					if (item.IsChecked)
					{
						view.SelectedIndex = i;
					}
					i++;
				}
			}
		}

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.TabControlProperties(control);
		}
    }
}
