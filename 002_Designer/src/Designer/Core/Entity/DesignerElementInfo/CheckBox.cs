using System.Windows;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of a check box: text, checked and disabled state, edited like a radio button.
    /// </summary>
    class CheckBox : AbstractElementInfo
    {
        public CheckBox()
            : base("CheckBox", "checkbox.png", typeof(Checkbox), typeof(global::Designer.Controls.EntityView.CheckBox))
        {
        }

        public override Element CreateFromControl(FrameworkElement c)
        {
            ICheckableItem view = (ICheckableItem)c;
            Checkbox entity = new Checkbox();
            entity.Text = view.Text;
            entity.IsChecked = view.IsChecked;
            entity.IsDisabled = view.IsDisabled;
            return entity;
        }

        public override Element CreateEntity()
        {
            Checkbox entity = new Checkbox();
            entity.Text = "CheckBox";
            entity.IsChecked = true;
            return entity;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            global::Designer.Controls.EntityView.CheckBox view = new global::Designer.Controls.EntityView.CheckBox();
            UpdateControlFromEntity(view, element);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
            ICheckableItem view = (ICheckableItem)control;
            Checkbox entity = (Checkbox)element;
            view.Text = entity.Text;
            view.IsChecked = entity.IsChecked;
            view.IsDisabled = entity.IsDisabled;
        }

        public override PropertiesEditor CreateEditor(FrameworkElement control)
        {
            return new global::Designer.Controls.Properties.CheckboxProperties(control);
        }
    }
}
