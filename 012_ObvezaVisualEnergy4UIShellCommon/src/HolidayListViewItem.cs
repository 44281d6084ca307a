/*
 * Shows a Holiday as a list row whose text is the holiday itself and whose subitem is its
 * culture-dependent short date.
 */
namespace Obveza.VisualEnergy4.UI.Shell.Common
{
    using System;
    using System.Windows.Forms;
    using Obveza.VisualEnergy4.Definitions.Common;

    class HolidayListViewItem : ListViewItem
    {
        private Holiday holiday;

        public Holiday Holiday
        {
            get { return holiday; }
        }

        public HolidayListViewItem(Holiday holiday)
        {
            this.holiday = holiday;

            Tag = holiday;

            // The "N" format gives 32 hex digits without hyphens, a stable key for looking items
            // up by name.
            this.Name = holiday.Guid.ToString("N");
            this.Text = holiday.ToString();
            
            this.SubItems.Add(holiday.Date.ToShortDateString());
        }
    }
}
