using System.Windows.Controls.Primitives;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a group of radio buttons.
    /// </summary>
    public class RadioButtonList : ChoiceList
    {
        protected override ToggleButton CreateButton()
        {
            return new System.Windows.Controls.RadioButton();
        }
    }
}
