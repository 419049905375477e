/*
 * Builds the fixed list of element descriptors once, at construction. GetElementInfos returns them
 * in the order of the Add calls and hands out the live list itself, so changes made by one caller
 * show up for every other caller. The image descriptor is also kept in a field, so GetImageInfo
 * returns the same instance that sits in the list.
 */
using System;
using System.Collections.Generic;
using Designer.Core.Collection;
using CheckboxListItem = Designer.Core.Entity.CheckboxListItem;
using Element = Designer.Core.Entity.Element;
using IElementInfo = Designer.Core.Entity.IElementInfo;
using Label = Designer.Core.Entity.Label;
using Designer.Core.Entity.DesignerElementInfo;
using Image = Designer.Core.Entity.DesignerElementInfo.Image;

/// <summary>
/// Сборщик для <see cref="IElementInfo">IElementInfo</see> объектов.
/// </summary>
internal sealed class ElementInfoRegistry
{
    private Image image;
    private readonly List<IElementInfo> list;
    public ElementInfoRegistry()
    {
        // The local list and the field are the same object, so the additions after the assignment
        // go into the same list.
        List<IElementInfo> list = new List<IElementInfo>();
        list.Add(new TextElementInfo<Label, Designer.Controls.EntityView.LabelView>("Label", "Label", "Label", true));
        list.Add(new TextElementInfo<Designer.Core.Entity.TextBox, Designer.Controls.EntityView.TextBox>("TextBox", "[Empty]", "TextBox", false));
        list.Add(new ButtonInfo());
        list.Add(new CheckBox());
        // The checkbox list descriptor is built from the five static functions below: default
        // entity, entity from a view, new view, view update and properties editor.
        list.Add(new ElementInfo("CheckboxList", "Checkbox list", typeof(Designer.Controls.EntityView.CheckboxList), typeof(Designer.Core.Entity.CheckboxList), CreateCheckboxListEntity, CreateCheckboxListEntityFromControl, CreateCheckboxListControl, UpdateCheckboxListControl, CreateCheckboxListEditor));
        list.Add(new RadioButton());
        list.Add(new RadioButtonList());
        list.Add(new TextBlock());
        list.Add(new TextBlockEditor());
        list.Add(new ListBox());
        list.Add(new DropDownList());
        this.list = list;
        image = new Image(null);
        this.list.Add(image);
        this.list.Add(new Window());
        this.list.Add(new MenuHorizontal());
        this.list.Add(new MenuVertical());
        this.list.Add(new Accordion());
        this.list.Add(new GroupBox());
        this.list.Add(new Rectangle());
        this.list.Add(new TabControl());
        this.list.Add(new LineHorizontal());
        this.list.Add(new LineVertical());
        this.list.Add(new ScrollbarHorizontal());
        this.list.Add(new ScrollbarVertical());
        this.list.Add(new ProgressBar());
        this.list.Add(new PlaceholderInfo());
        this.list.Add(new DatePicker());
        this.list.Add(new PieChart());
        this.list.Add(new Brace());
        this.list.Add(new Arrow());
    }

    public Image GetImageInfo()
    {
        return image;
    }

    public List<IElementInfo> GetElementInfos()
    {
        return list;
    }

    private static Element CreateCheckboxListEntity()
    {
        // A new checkbox list entity starts with three items, each labelled "Checkbox" with both
        // flags false.
        var items = new ListE<CheckboxListItem>();
        items.Add(new CheckboxListItem("Checkbox", false, false));
        items.Add(new CheckboxListItem("Checkbox", false, false));
        items.Add(new CheckboxListItem("Checkbox", false, false));
        return new Designer.Core.Entity.CheckboxList { Items = items };
    }

    private static Element CreateCheckboxListEntityFromControl(System.Windows.FrameworkElement element)
    {
        // View and entity types are cast without checks, so an argument of another type throws
        // InvalidCastException; the same holds for the methods that follow.
        return new Designer.Core.Entity.CheckboxList
        {
            Items = new ListE<CheckboxListItem>(((Designer.Controls.EntityView.CheckboxList)element).Items)
        };
    }

    private static System.Windows.FrameworkElement CreateCheckboxListControl(Element element)
    {
        // The view's Items is set from the entity's Items property, as in the update method below,
        // while the entity built from a view wraps the view's items in a new ListE.
        return new Designer.Controls.EntityView.CheckboxList
        {
            Items = ((Designer.Core.Entity.CheckboxList)element).Items
        };
    }

    private static void UpdateCheckboxListControl(System.Windows.UIElement control, Element entity)
    {
        ((Designer.Controls.EntityView.CheckboxList)control).Items = ((Designer.Core.Entity.CheckboxList)entity).Items;
    }

    private static PropertiesEditor CreateCheckboxListEditor(System.Windows.FrameworkElement control)
    {
        return new Designer.Controls.Properties.CheckboxListProperties(control);
    }
}
