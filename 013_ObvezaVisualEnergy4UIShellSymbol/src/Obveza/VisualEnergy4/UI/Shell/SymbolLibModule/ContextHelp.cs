using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell.Common
{
    /// <summary>
    /// Shows the help text (HTML) that an editor passes, as plain text: Mono has no web browser
    /// control, so headings and paragraphs become lines.
    /// </summary>
    public class ContextHelp : UserControl
    {
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Name = "helpTextBox" };

        public ContextHelp()
        {
            Controls.Add(textBox);
        }

        public void SetHtmlHelpText(string html)
        {
            string text = Regex.Replace(html ?? "", @"</(h\d|p|li|div)>|<br\s*/?>", "\r\n", RegexOptions.IgnoreCase);
            textBox.Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", "")).Trim();
        }
    }
}
