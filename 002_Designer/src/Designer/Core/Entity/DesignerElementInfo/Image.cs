/*
 * Maps image elements between the entity and ImageElementView, carrying the path, the placement
 * and the proportional-resize flag. The ImageStore given to the constructor is handed to each new
 * view and to the properties editor. SetImageStore swaps the store for later calls only; views
 * built earlier keep the store they were given.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class Image : AbstractElementInfo
	{
        private ImageStore image_store;

        public Image(ImageStore image_store)
			: base("Image", "image.png", typeof(Designer.Core.Entity.Image), typeof(ImageElementView))
        {
            this.image_store = image_store;
		}

		public override Element CreateFromControl(FrameworkElement c)
		{
			ImageElementView view = (ImageElementView)c;

			Designer.Core.Entity.Image entity = new Designer.Core.Entity.Image();
            entity.Path = view.GetPath();
			entity.Place = view.GetPlace();
            entity.ResizeProportionally = view.GetStretchToFit();
			return entity;
		}

        public override Element CreateEntity()
		{
			Designer.Core.Entity.Image result = new Designer.Core.Entity.Image();
            // New images start from a path under /Resources with Internal placement and
            // proportional resizing off.
            result.Path = "/Resources/Intent1.PNG";
			result.Place = Designer.Core.Entity.Image.ImagePlace.Internal;
            result.ResizeProportionally = false;
            return result;
		}

		public override FrameworkElement CreateControlFromEntity(Element element)
		{
			Designer.Core.Entity.Image data = (Designer.Core.Entity.Image)element;

            // Placement goes into the constructor and the path is set afterwards, so the view
            // already has its placement when SetPath runs.
            ImageElementView view = new ImageElementView(image_store, data.Place);
			view.SetPath(data.Path);
			view.SetStretchToFit(data.ResizeProportionally);
			return view;
		}

		public override void UpdateControlFromEntity(UIElement control, Element element)
		{
			Designer.Core.Entity.Image data = (Designer.Core.Entity.Image)element;
			ImageElementView view = (ImageElementView)control;

            // On update, path and place are set in one call because the placement may have changed
            // since the view was built.
            view.SetPathAndPlace(data.Path, data.Place);
            view.SetStretchToFit(data.ResizeProportionally);
		}

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.ImageProperties(control, image_store);
		}

        public void SetImageStore(ImageStore imageStore)
        {
            image_store = imageStore;
        }
    }
}
