/*
 * Wraps an AccordionItem for binding: Text reads and writes the wrapped item directly, while the
 * checked state lives only in this object.
 */
using Designer.Core.Entity;

internal sealed class AccordionItemViewModel
{
    private AccordionItem accordionItem;

    private bool isChecked;

    public AccordionItemViewModel(AccordionItem accordionItem, bool isChecked)
    {
        this.accordionItem = accordionItem;
        this.isChecked = isChecked;
    }

    public string Text
    {
        get { return accordionItem.Text; }
        set { accordionItem.Text = value; }
    }

    /// <summary>
    /// Setting this never touches the wrapped item.
    /// </summary>
    public bool IsChecked
    {
        get { return isChecked; }
        set { isChecked = value; }
    }

    public AccordionItem GetItem()
    {
        return accordionItem;
    }
}
