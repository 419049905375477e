using System.Windows.Controls.Primitives;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a check box list.
    /// </summary>
    public class CheckboxList : ChoiceList
    {
        protected override ToggleButton CreateButton()
        {
            return new System.Windows.Controls.CheckBox();
        }
    }
}
