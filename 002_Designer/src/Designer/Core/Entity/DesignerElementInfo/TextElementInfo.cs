using System.Windows;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of an element that shows one text in its colours: the entity is a TextEntity, the view
    /// an ITextStyled, and the editor the label editor (multiline tells whether its text may have
    /// several lines).
    /// </summary>
    class TextElementInfo<TEntity, TView> : AbstractElementInfo
        where TEntity : TextEntity, new()
        where TView : FrameworkElement, ITextStyled, new()
    {
        private readonly string defaultText;
        private readonly bool multiline;

        public TextElementInfo(string name, string defaultText, string image, bool multiline)
            : base(name, image, typeof(TEntity), typeof(TView))
        {
            this.defaultText = defaultText;
            this.multiline = multiline;
        }

        public override Element CreateFromControl(FrameworkElement c)
        {
            ITextStyled view = (ITextStyled)c;
            TEntity entity = new TEntity();
            entity.Text = view.Text;
            entity.Foreground = BrushConverter.ToEntityBrush(view.ForegroundBrush);
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        /// <summary>
        /// A new element shows the default text in opaque black.
        /// </summary>
        public override Element CreateEntity()
        {
            TEntity entity = new TEntity();
            entity.Text = defaultText;
            entity.Foreground = BrushConverter.CreateSolidBrush(255, 0, 0, 0);
            return entity;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            TView view = new TView();
            UpdateControlFromEntity(view, element);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
            ITextStyled view = (ITextStyled)control;
            TEntity entity = (TEntity)element;
            view.Text = entity.Text;
            view.ForegroundBrush = BrushConverter.ToWpfBrush(entity.Foreground);
            view.BackgroundBrush = BrushConverter.ToWpfBrush(entity.Background);
        }

        public override PropertiesEditor CreateEditor(FrameworkElement control)
        {
            return new global::Designer.Controls.Properties.LabelProperties(control, multiline);
        }
    }
}
