namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of the button: its caption and colours.
    /// </summary>
    class ButtonInfo : TextElementInfo<Designer.Core.Entity.Button, global::Designer.Controls.EntityView.Button>
    {
        public ButtonInfo()
            : base("Button", "Button", "button.png", false)
        {
        }
    }
}
