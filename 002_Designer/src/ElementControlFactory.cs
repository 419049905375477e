/// <summary>
/// Maps between designer elements and their WPF controls. The constructor fills two dictionaries
/// from the info registry, plus one extra entry for user control references; they find an element
/// info by control type or by entity type. A lookup with no entry throws. CreateControl builds a
/// control and then copies size, z-order and rotation onto it. For a reference the control comes
/// from the control repository; otherwise it comes from the info, with a catalog style when one
/// matches. CreateElementFromControl goes the other way, and SetReferenceResolver must be called
/// before any reference becomes a control.
/// </summary>
internal sealed class ElementControlFactory {
	private ElementInfoRegistry elementInfoRegistry;

	private System.Collections.Generic.Dictionary<System.Type, Designer.Core.Entity.IElementInfo> infosByControlType = new System.Collections.Generic.Dictionary<System.Type, Designer.Core.Entity.IElementInfo>();

	private System.Collections.Generic.Dictionary<System.Type, Designer.Core.Entity.IElementInfo> infosByEntityType = new System.Collections.Generic.Dictionary<System.Type, Designer.Core.Entity.IElementInfo>();

	private Designer.Core.Entity.DesignerElementInfo.UserControlReferenceInfo userControlReferenceInfo;
	
	private ControlRepository controlRepository;
	
	private Designer.Core.Entity.DesignerElementInfo.Image imageInfo;
	
	private CanvasHost canvasHost;

	private ControlCatalog controlCatalog = new ControlCatalog();
	
	public ElementControlFactory (CanvasHost host) {
		canvasHost = host;
		elementInfoRegistry = new ElementInfoRegistry();
		foreach (Designer.Core.Entity.IElementInfo info in elementInfoRegistry.GetElementInfos()) {
			// Dictionary.Add throws on a duplicate key, so no two infos may share a control type
			// or an entity type.
			infosByControlType.Add(info.UIType, info);
			infosByEntityType.Add(info.EntityType, info);
		};
		userControlReferenceInfo = new Designer.Core.Entity.DesignerElementInfo.UserControlReferenceInfo(StringTable.ResolveString(-1319286147), StringTable.ResolveString(-1319286176), typeof(Designer.Core.Entity.UserCompositControlReference), typeof(AbsolutePanel));
		// References are shown as AbsolutePanel, so this entry must stay the only one for
		// AbsolutePanel and for the reference entity type.
		infosByControlType.Add(typeof(AbsolutePanel), userControlReferenceInfo);
		infosByEntityType.Add(typeof(Designer.Core.Entity.UserCompositControlReference), userControlReferenceInfo);
		// Kept so SetImageStore can pass the store to the image info later.
		imageInfo = elementInfoRegistry.GetImageInfo();
	}
	
	public Designer.Core.Entity.DesignerElementInfo.UserControlReferenceInfo GetUserControlReferenceInfo () {
		return userControlReferenceInfo;
	}
	
	public void SetImageStore (ImageStore store) {
		imageInfo.SetImageStore(store);
	}
	
	public System.Collections.Generic.IEnumerable<Designer.Core.Entity.IElementInfo> GetElementInfos () {
		return elementInfoRegistry.GetElementInfos();
	}
	
	public void SetReferenceResolver (ControlRepository repository) {
		controlRepository = repository;
	}
	
	public System.Windows.UIElement CreateControl (Designer.Core.Entity.Element element) {
		System.Windows.FrameworkElement control = null;
		Designer.Core.Entity.UserCompositControlReference reference = element as Designer.Core.Entity.UserCompositControlReference;
		if (reference != null) {
			// References skip the info lookup and the style, and need SetReferenceResolver to have
			// been called.
			control = controlRepository.CreateReferenceView(this, reference);
			// The view carries the id, so the reference can be read back from it.
			AttachedDataProperties.SetAttachedData(control, reference.Id);
		} else {
			Designer.Core.Entity.IElementInfo info = GetInfoForElement(element);
			control = info.CreateControlFromEntity(element);
			// The style is chosen by element type and style package id; with no match the control
			// keeps its default style.
			string styleName = controlCatalog.LookupName(element.GetType(), element.StylePackageId);
			if (styleName != null) {
				control.Style = canvasHost.FindStyle(styleName);
			}
		}
		// Runs for references and ordinary controls alike.
		ApplyLayout(control, element);
		return control;
	}
	
	/// <summary>
	/// Copies only non-zero values, so a zero width, height, z-index or angle leaves whatever the
	/// control already has.
	/// </summary>
	private void ApplyLayout (System.Windows.FrameworkElement control, Designer.Core.Entity.Element element) {
		if (element.Width != 0d) {
			control.Width = element.Width;
		}
		if (element.Height != 0d) {
			control.Height = element.Height;
		}
		if (element.ZIndex != 0) {
			System.Windows.Controls.Panel.SetZIndex(control, element.ZIndex);
		}
		if (element.Angle != 0d) {
			// Centres the rotation so the control turns in place instead of around its top-left
			// corner.
			control.RenderTransformOrigin = new System.Windows.Point(0.5d, 0.5d);
			control.RenderTransform = new System.Windows.Media.RotateTransform(element.AngleDegree);
		}
	}
	
	public PropertiesEditor CreateEditor (System.Windows.FrameworkElement control) {
		return GetInfoForControl(control).CreateEditor(control);
	}
	
	/// <summary>
	/// Reverses CreateControl. The info builds the element, and position comes from the given
	/// location. Size, z-index and rotation come from the control. Throws when the info returns no
	/// element.
	/// </summary>
	public Designer.Core.Entity.Element CreateElementFromControl (System.Windows.FrameworkElement control, System.Windows.Point location) {
		Designer.Core.Entity.IElementInfo info = GetInfoForControl(control);
		Designer.Core.Entity.Element element = info.CreateFromControl(control);
		if (element != null) {
			element.X = location.X;
			element.Y = location.Y;
			element.Width = control.Width;
			element.Height = control.Height;
			element.ZIndex = System.Windows.Controls.Panel.GetZIndex(control);
			System.Windows.Media.RotateTransform rotation = control.RenderTransform as System.Windows.Media.RotateTransform;
			// A missing or zero rotation leaves the angle as the info set it.
			if (rotation != null && rotation.Angle != 0d) {
				element.AngleDegree = rotation.Angle;
			}
			return element;
		} else {
			throw new System.Exception(StringTable.ResolveString(-1319286189));
		}
	}
	
	public void UpdateControl (System.Windows.UIElement control, Designer.Core.Entity.Element element) {
		Designer.Core.Entity.IElementInfo info = GetInfoForControl(control);
		info.UpdateControlFromEntity(control, element);
	}
	
	public Designer.Core.Entity.IElementInfo GetInfoForControl (System.Windows.UIElement control) {
		Designer.Core.Entity.IElementInfo info = null;
		// Matches the exact runtime type, so a subclass of a registered control type is not found
		// and throws.
		if (infosByControlType.TryGetValue(control.GetType(), out info)) {
			return info;
		} else {
			throw new System.Exception(StringTable.ResolveString(-1319286189));
		}
	}
	
	public Designer.Core.Entity.IElementInfo GetInfoForElement (Designer.Core.Entity.Element element) {
		System.Type type = element.GetType();
		Designer.Core.Entity.IElementInfo info = null;
		// Like GetInfoForControl, only the exact element type matches.
		if (infosByEntityType.TryGetValue(type, out info)) {
			return info;
		} else {
			throw new System.Exception(StringTable.ResolveString(-1319285828));
		}
	}
	
	public Designer.Core.Entity.Element CreateEntity (Designer.Core.Entity.IElementInfo info) {
		return info.CreateEntity();
	}
}
