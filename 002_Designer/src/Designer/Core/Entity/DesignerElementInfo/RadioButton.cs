/*
 * Maps single radio button elements between entity and view, copying caption, checked state and
 * disabled state in each direction. Creation and update repeat the same three assignments without
 * a shared helper. A new field must therefore be added to both, as well as to CreateFromControl.
 */
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class RadioButton : AbstractElementInfo
    {
		public RadioButton()
			: base("RadioButton", "radio.png", typeof(Designer.Core.Entity.RadioButton), typeof(global::Designer.Controls.EntityView.RadioButton))
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Core.Entity.RadioButton entity = new Designer.Core.Entity.RadioButton();
			Designer.Controls.EntityView.RadioButton view = (Designer.Controls.EntityView.RadioButton)c;
			entity.Text = view.Text;
            entity.IsChecked = view.IsChecked;
            entity.IsDisabled = view.IsDisabled;
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.RadioButton l = new Designer.Core.Entity.RadioButton();
            // New radio buttons start checked and enabled, with the caption "RadioButton". Size
            // and background stay at the entity defaults.
            l.Text = "RadioButton";
            l.IsChecked = true;
            l.IsDisabled = false;
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Core.Entity.RadioButton data = (Designer.Core.Entity.RadioButton)element;
			Designer.Controls.EntityView.RadioButton view = new Designer.Controls.EntityView.RadioButton();
            view.Text = data.Text;
            view.IsChecked = data.IsChecked;
            view.IsDisabled = data.IsDisabled;
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
			// Writes to the existing view in place; position and size are not touched by this
			// method.
			Designer.Controls.EntityView.RadioButton view = (Designer.Controls.EntityView.RadioButton)control;
			Designer.Core.Entity.RadioButton data = (Designer.Core.Entity.RadioButton)element;
            view.Text = data.Text;
            view.IsChecked = data.IsChecked;
            view.IsDisabled = data.IsDisabled;
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            // Radio buttons are edited with CheckboxProperties, not with an editor of their own.
            return new global::Designer.Controls.Properties.CheckboxProperties(control);
		}
    }
}
