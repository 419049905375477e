using System;
using System.Windows;
using Designer.Core.Documents;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of a reference to a user control. Its view (an AbsolutePanel) is built by the
    /// ControlRepository and carries the user control's id as its attached data.
    /// </summary>
    class UserControlReferenceInfo : AbstractElementInfo
    {
        public UserControlReferenceInfo(string name, string image, Type entityType, Type uiType)
            : base(name, image, entityType, uiType)
        {
        }

        /// <summary>
        /// The user control that a new reference shows.
        /// </summary>
        public UserControlDocumentInfo UserControlDocumentInfo { get; set; }

        public override Element CreateFromControl(FrameworkElement c)
        {
            UserCompositControlReference entity = new UserCompositControlReference();
            entity.Id = (string)AttachedDataProperties.GetAttachedData(c);
            return entity;
        }

        public override Element CreateEntity()
        {
            UserCompositControlReference entity = new UserCompositControlReference();
            entity.Id = UserControlDocumentInfo.Id;
            return entity;
        }

        /// <summary>
        /// Not used: ElementControlFactory has the repository build the view of a reference.
        /// </summary>
        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A reference has nothing of its own to show beyond its place and size.
        /// </summary>
        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
        }

        public override PropertiesEditor CreateEditor(FrameworkElement control)
        {
            return null;
        }
    }
}
