using System;
using System.Globalization;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of a date picker; a new one shows today's date.
    /// </summary>
    class DatePicker : TextElementInfo<Designer.Core.Entity.DatePicker, global::Designer.Controls.EntityView.DatePicker>
    {
        public DatePicker()
            : base("DatePicker", DateTime.Today.ToString("d", CultureInfo.CurrentCulture), "datepicker.png", false)
        {
        }
    }
}
