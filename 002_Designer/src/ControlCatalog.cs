/*
 * Holds two fixed naming schemes for one set of designer element types and answers which name a
 * type has under a given scheme. The constructor fills both registrations, ids 1 and 2, with the
 * same 23 types in the same order. LookupName maps a scheme id to a registration by its position
 * in the list and hands the name lookup to that registration.
 */
using System;
using System.Collections.Generic;
using Designer.Core.Entity;

internal sealed class ControlCatalog
{
    /// <summary>
    /// Order matters: LookupName indexes this list directly and expects the id-1 registration at
    /// index 0 and the id-2 registration at index 1.
    /// </summary>
    private List<ElementRegistration> rows = new List<ElementRegistration>();

    public ControlCatalog()
    {
        // Names in this registration are full type-style names, for example Button or
        // ScrollbarVertical.
        ElementRegistration row1 = new ElementRegistration(1, "TextCanMakeCommunication");
        rows.Add(row1);
        row1.Add(typeof(Designer.Core.Entity.Button), "Button");
        row1.Add(typeof(Designer.Core.Entity.TextBox), "Text");
        row1.Add(typeof(Designer.Core.Entity.Checkbox), "Checkbox");
        row1.Add(typeof(Designer.Core.Entity.CheckboxList), "CheckboxList");
        row1.Add(typeof(Designer.Core.Entity.Rectangle), "Rectangle");
        row1.Add(typeof(Designer.Core.Entity.MenuHorizontal), "MenuHorizontal");
        row1.Add(typeof(Designer.Core.Entity.MenuVertical), "MenuVertical");
        row1.Add(typeof(Designer.Core.Entity.ProgressBar), "ProgressBar");
        row1.Add(typeof(Designer.Core.Entity.DropDownList), "DropDownList");
        row1.Add(typeof(Designer.Core.Entity.ScrollbarVertical), "ScrollbarVertical");
        row1.Add(typeof(Designer.Core.Entity.ScrollbarHorizontal), "ScrollbarHorizontal");
        row1.Add(typeof(Designer.Core.Entity.ListBox), "ListBox");
        row1.Add(typeof(Designer.Core.Entity.TextBlockEditor), "TextBlock");
        row1.Add(typeof(Designer.Core.Entity.Window), "Window");
        row1.Add(typeof(Designer.Core.Entity.Placeholder), "Placeholder");
        row1.Add(typeof(Designer.Core.Entity.GroupBox), "GroupBox");
        row1.Add(typeof(Designer.Core.Entity.TabControl), "TabControl");
        row1.Add(typeof(Designer.Core.Entity.LineHorizontal), "LineHorizontal");
        row1.Add(typeof(Designer.Core.Entity.LineVertical), "LineVertical");
        row1.Add(typeof(Designer.Core.Entity.DatePicker), "DatePicker");
        row1.Add(typeof(Designer.Core.Entity.RadioButton), "RadioButton");
        row1.Add(typeof(Designer.Core.Entity.RadioButtonList), "RadioButtonList");
        row1.Add(typeof(Designer.Core.Entity.Accordion), "Accordion");

        // Same types as the first registration, each under a short abbreviation such as Btn or
        // VSb. Keep both lists in step when adding a type, since callers can ask either scheme.
        ElementRegistration row2 = new ElementRegistration(2, "TextAndBackgroundsAreSeparateFiles");
        rows.Add(row2);
        row2.Add(typeof(Designer.Core.Entity.Button), "Btn");
        row2.Add(typeof(Designer.Core.Entity.TextBox), "Txt");
        row2.Add(typeof(Designer.Core.Entity.Checkbox), "Chk");
        row2.Add(typeof(Designer.Core.Entity.CheckboxList), "ChkL");
        row2.Add(typeof(Designer.Core.Entity.Rectangle), "Rct");
        row2.Add(typeof(Designer.Core.Entity.MenuHorizontal), "HMn");
        row2.Add(typeof(Designer.Core.Entity.MenuVertical), "VMn");
        row2.Add(typeof(Designer.Core.Entity.ProgressBar), "PgB");
        row2.Add(typeof(Designer.Core.Entity.DropDownList), "DDL");
        row2.Add(typeof(Designer.Core.Entity.ScrollbarVertical), "VSb");
        row2.Add(typeof(Designer.Core.Entity.ScrollbarHorizontal), "HSb");
        row2.Add(typeof(Designer.Core.Entity.ListBox), "LBx");
        row2.Add(typeof(Designer.Core.Entity.TextBlockEditor), "TxtB");
        row2.Add(typeof(Designer.Core.Entity.Window), "Wnd");
        row2.Add(typeof(Designer.Core.Entity.Placeholder), "Plc");
        row2.Add(typeof(Designer.Core.Entity.GroupBox), "GBx");
        row2.Add(typeof(Designer.Core.Entity.TabControl), "TCt");
        row2.Add(typeof(Designer.Core.Entity.LineHorizontal), "LnH");
        row2.Add(typeof(Designer.Core.Entity.LineVertical), "LnV");
        row2.Add(typeof(Designer.Core.Entity.DatePicker), "DtP");
        row2.Add(typeof(Designer.Core.Entity.RadioButton), "RdB");
        row2.Add(typeof(Designer.Core.Entity.RadioButtonList), "RdL");
        row2.Add(typeof(Designer.Core.Entity.Accordion), "Acc");
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see both registrations in insertion order.
    /// </summary>
    public IEnumerable<ElementRegistration> GetRegistrations()
    {
        return rows;
    }

    public string LookupName(Type type, int rowId)
    {
        // Ids outside 0 to 2 give null without touching the list.
        if (rowId < 0 || rowId > 2)
        {
            return null;
        }
        int index;
        // Only id 1 selects the first registration. Ids 0 and 2 both fall through to the second,
        // so LookupName(t, 0) returns the same abbreviation as LookupName(t, 2).
        if (rowId == 1)
        {
            index = 0;
        }
        else
        {
            index = 1;
        }
        return rows[index].GetName(type);
    }
}
