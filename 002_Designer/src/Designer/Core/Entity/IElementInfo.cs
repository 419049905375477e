using System;
using System.Linq;
using System.Windows;
using Designer.Core.Entity;

namespace Designer.Core.Entity
{
    /// <summary>
    /// Represents the element information, which is a bridge between the entity and the user control.
    /// </summary>
    /// <remarks>
    /// IElementInfo is used to create entity, its counterpart control (with both editable control and non editable control)
    /// and its editor.
    /// </remarks>
    public interface IElementInfo
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the image.
        /// </summary>
        string Image { get; }

        /// <summary>
        /// Gets the type of the entity.
        /// </summary>
        Type EntityType { get; }

        /// <summary>
        /// Gets the type of the ui.
        /// </summary>
        Type UIType { get; }

        /// <summary>
        /// Creates an instance of <see cref="Element"/> using ui abstraction.
        /// </summary>
        /// <param name="c">
        /// The <see cref="FrameworkElement"/> instance.
        /// </param>
        /// <returns>
        /// The element.
        /// </returns>
        Element CreateFromControl(FrameworkElement c);

        /// <summary>
        /// Creates an entity.
        /// </summary>
        /// <returns>
        /// The element.
        /// </returns>
        Element CreateEntity();

        /// <summary>
        /// Creates a control.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The control.
        /// </returns>
        FrameworkElement CreateControlFromEntity(Element element);

        /// <summary>
        /// Updates the control from element.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <param name="element">
        /// The element.
        /// </param>
        void UpdateControlFromEntity(UIElement control,Element element);

        /// <summary>
        /// Creates an editor.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The editor.
        /// </returns>
        PropertiesEditor CreateEditor(FrameworkElement control);
    }
}
