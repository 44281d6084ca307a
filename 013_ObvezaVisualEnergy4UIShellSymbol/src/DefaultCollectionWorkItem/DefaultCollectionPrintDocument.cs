/*
 * Prints a DefaultCollection as a paged list: a heading, the data type name, then one line of
 * default properties per collection entry, and a footer with the current time. OnBeginPrint resets
 * the paging state, and each OnPrintPage call resumes from lastIndex. It continues until the
 * entries run past the page's usable height, then asks for another page. All drawing helpers share
 * the xPos/yPos cursor fields, so the order in which OnPrintPage calls them decides the layout.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.DefaultCollectionWorkItem
{
    class DefaultCollectionPrintDocument : PrintDocument
    {
        #region Variables
        /// <summary>
        /// Null means only the heading and footer are printed.
        /// </summary>
        private DefaultCollection itemToPrint;
        private Font font;
        private Font headingFont;
        private Font captionFont;
        private float offsetX;
        private float offsetY;
        private float xPos;
        private float yPos;
        /// <summary>
        /// One-based page counter; it only selects the "Vorgaben" caption or its continuation text.
        /// </summary>
        private int pageNo;
        /// <summary>
        /// Index of the first collection entry not yet printed; carries the paging position from
        /// one OnPrintPage call to the next.
        /// </summary>
        private int lastIndex;
        private string dateTypeName;
        #endregion

        #region Public properties
        /// <summary>
        /// Value to set 
        /// </summary>
        public DefaultCollection DefaultCollection
        {
            set
            {
                itemToPrint = value;
                // DocumentName is the name the print spooler shows for the job; setting
                // DataTypeName afterwards replaces it with a more specific one.
                DocumentName = "Objektdatenvorgaben";
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                // The heading and caption fonts are derived here, so they always follow the family
                // of the body font; the caption keeps the body size and is only underlined.
                headingFont = new Font(font.FontFamily, 14.0f, FontStyle.Bold | FontStyle.Underline);
                captionFont = new Font(font.FontFamily, Font.Size, FontStyle.Underline);
            }
        }

        /// <summary>
        /// Gets or sets the data type name
        /// </summary>
        public string DataTypeName
        {
            get { return dateTypeName; }
            set
            {
                dateTypeName = value;
                DocumentName = string.Format("Objektdatenvorgaben '{0}'", dateTypeName);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultCollectionPrintDocument()
        {
            Font = new Font("Verdana", 10);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultCollectionPrintDocument(Font font)
        {
            Font = font;
        }
        #endregion

        #region Printing
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Resetting here lets the same instance be printed again from the first entry.
            pageNo = 1;
            lastIndex = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // MarginBounds is in hundredths of an inch and PageUnit is set to Document (1/300
            // inch) below, so every margin value is scaled by 3; a 100-unit left margin gives
            // offsetX = 300, i.e. one inch.
            float pagewidth = e.MarginBounds.Width * 3.0f;
            float pageheight = e.MarginBounds.Height * 3.0f;
            offsetX = e.MarginBounds.Left * 3.0f;
            offsetY = e.MarginBounds.Top * 3.0f;
            xPos = offsetX;
            yPos = offsetY;

            // string format
            StringFormat sf = StringFormat.GenericTypographic;
            // The tab stop is set 300 document units (one inch) after the start of the line.
            sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
            // set tabs
            sf.SetTabStops(0f, new float[] { 300.0f });

            // graphics
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Document;

            // draw heading
            drawHeading("Objektdatenvorgaben", pagewidth, sf, g);

            xPos = offsetX;
            // Vertical gap of 40/300 inch between the heading and the data type caption.
            yPos += 40f;
            if (itemToPrint != null)
            {
                drawCaption("Datentyp:", pagewidth, sf, g);
                // drawCaption does not advance yPos, so the value is drawn on the same line as its
                // caption, indented to twice the left margin (two inches for a one-inch margin).
                xPos = offsetX * 2;
                drawProperty(DataTypeName, pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30.0f;

                // check, if sertral pages on a column are needed
                drawCaption((pageNo == 1 ? "Vorgaben:" : "Vorgaben (Fortsetzung):"), pagewidth, sf, g);

                xPos = offsetX * 2;
                // Height of one body line, reserved at the page bottom so the next entry is not
                // started when it would not fit.
                float lineheight = g.MeasureString("A", font).Height;

                // loop through properties
                for (int i = lastIndex; i < itemToPrint.Count; i++)
                {
                    var current = itemToPrint[i];
                    var sb = new StringBuilder();
                    foreach (var item in current.DefaultProperties)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(", ");
                        }
                        // Entries are joined as "a, b, c", each formatted with the "S" format
                        // string.
                        sb.Append(item.ToString("S"));
                    }
                    drawProperty(sb.ToString(), pagewidth, sf, g);
                    // check, if another page is needed
                    if (yPos > pageheight - lineheight)
                    {
                        // The entry just drawn has already been printed, so the next page starts
                        // at the following index; if that was the last entry, no further page is
                        // requested.
                        lastIndex = i + 1;
                        e.HasMorePages = lastIndex < itemToPrint.Count;
                        break;
                    }
                }
            }
            // draw footer
            RectangleF rectF;
            xPos = offsetX;
            // The footer is placed 200 document units below the bottom margin edge, inside the
            // bottom margin area.
            yPos = offsetY + pageheight + 200;
            rectF = new RectangleF(xPos, yPos, pagewidth, 100);
            sf.Alignment = StringAlignment.Center;
            g.DrawString(string.Format("Visual Energy 4.0 - OBVEZA GmbH - {0:G}", DateTime.Now), font, Brushes.Black, rectF, sf);

            g.Dispose();

            // Incremented after each page so the caption on later pages reads as a continuation.
            pageNo++;
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }
        #endregion

        #region Drawing methods

        /// <summary>
        /// Draws heading
        /// </summary>
        private void drawHeading(string heading, float pagewidth, StringFormat sf, Graphics g)
        {
            int charsFitted = 0;
            int linesFilled = 0;
            // Text is measured in a box of page width by 80 units, so a long heading wraps at the
            // page width; yPos then advances by the measured height.
            SizeF proposedSize = new SizeF(pagewidth, 80);
            SizeF size = g.MeasureString(heading, headingFont, proposedSize, sf, out charsFitted, out linesFilled);
            RectangleF rectF = new RectangleF(xPos, yPos, pagewidth, size.Height);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(heading, headingFont, Brushes.Black, rectF, sf);
            yPos += size.Height;
        }

        /// <summary>
        /// Draws caption
        /// </summary>
        private void drawCaption(string caption, float pagewidth, StringFormat sf, Graphics g)
        {
            int charsFitted = 0;
            int linesFilled = 0;
            SizeF proposedSize = new SizeF(pagewidth, 80);
            SizeF size = g.MeasureString(caption, captionFont, proposedSize, sf, out charsFitted, out linesFilled);
            RectangleF rectF = new RectangleF(xPos, yPos, pagewidth, size.Height);
            // Unlike drawHeading and drawProperty, yPos is not advanced here; the caller places
            // the next text on the same line.
            sf.Alignment = StringAlignment.Near;
            g.DrawString(caption, captionFont, Brushes.Black, rectF, sf);
        }

        /// <summary>
        /// Draws the property
        /// </summary>
        private void drawProperty(string value, float pagewidth, StringFormat sf, Graphics g)
        {
            int charsFitted = 0;
            int linesFilled = 0;
            SizeF proposedSize = new SizeF(pagewidth, 80);
            SizeF size = g.MeasureString(value, font, proposedSize, sf, out charsFitted, out linesFilled);
            RectangleF rectF = new RectangleF(xPos, yPos, pagewidth, size.Height);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(value, font, Brushes.Black, rectF, sf);
            // Advancing by the measured height stacks wrapped multi-line entries without overlap.
            yPos += size.Height;
        }
        #endregion
    }
}
