namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of a window: its title and colours; it starts 200 by 150.
    /// </summary>
    class Window : TextElementInfo<Designer.Core.Entity.Window, global::Designer.Controls.EntityView.Window>
    {
        public Window()
            : base("Window", "Window", "window.png", false)
        {
        }

        public override Element CreateEntity()
        {
            Element entity = base.CreateEntity();
            entity.Width = 200;
            entity.Height = 150;
            return entity;
        }
    }
}
