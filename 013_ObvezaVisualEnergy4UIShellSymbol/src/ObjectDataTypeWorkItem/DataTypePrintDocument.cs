/*
 * Prints one data type as a formatted report: a heading, its name, description and system flag,
 * then one text block for each of its property mappings. Drawing happens in document units (1/300
 * inch), so the margin values, which are in hundredths of an inch, are multiplied by 3.
 * OnBeginPrint resets the page counter and the property index. OnPrintPage redraws the header
 * fields on every page and resumes the property list at lastIndex. The draw helpers share the
 * xPos/yPos cursor, and only drawHeading and drawProperty move it down.
 */
using System.Drawing.Printing;
using System.Drawing;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using System.Text;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem
{
    class DataTypePrintDocument : PrintDocument
    {
        private DataType itemToPrint;
        private Font font;
        private Font headingFont;
        private Font captionFont;
        private float offsetX;
        private float offsetY;
        private float xPos;
        private float yPos;
        private int pageNo;
        /// <summary>
        /// Index of the first property still to print. It carries the list over from one page to
        /// the next.
        /// </summary>
        private int lastIndex;

        public DataType DataType
        {
            set
            {
                this.itemToPrint = value;
                // The document name is taken from the assigned type, so a type should be set
                // before printing starts.
                this.DocumentName = string.Format("Datentyp {0}", this.itemToPrint.Name);
            }
        }

        public Font Font
        {
            get { return this.font; }
            set
            {
                this.font = value;
                // The heading and caption fonts are rebuilt whenever the base font changes. The
                // heading is fixed at 14 pt bold and underlined, and captions keep the base size,
                // underlined.
                this.headingFont = new Font(font.FontFamily, 14, FontStyle.Bold | FontStyle.Underline);
                this.captionFont = new Font(font.FontFamily, this.Font.Size, FontStyle.Underline);
            }
        }

        public DataTypePrintDocument()
        {
            this.Font = new Font("Verdana", 10);
        }

        public DataTypePrintDocument(Font font)
        {
            this.Font = font;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Resetting here lets the same document be printed again from the first property.
            this.pageNo = 1;
            this.lastIndex = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // For example, a left margin of 100 hundredths of an inch gives offsetX 300 document
            // units, which is one inch.
            float pageWidth = e.MarginBounds.Width * 3;
            float pageHeight = e.MarginBounds.Height * 3;
            this.offsetX = e.MarginBounds.Left * 3;
            this.offsetY = e.MarginBounds.Top * 3;
            this.xPos = this.offsetX;
            this.yPos = this.offsetY;

            StringFormat sf = StringFormat.GenericTypographic;
            sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
            // Sets a single tab stop 300 document units (one inch) in from the start of the layout
            // rectangle.
            sf.SetTabStops(0f, new float[] {300f});
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Document;

            this.drawHeading("Datentyp", pageWidth, sf, g);
            this.xPos = this.offsetX;
            this.yPos += 40;

            if (this.itemToPrint != null)
            {
                this.drawCaption("Name:", pageWidth, sf, g);
                // Values start at 2.1 times the left offset, which is 630 units for a one-inch
                // margin, on the same line as their caption. This works because drawCaption does
                // not advance yPos.
                this.xPos = this.offsetX * 2.1f;
                this.drawProperty(this.itemToPrint.Name, pageWidth, sf, g);

                this.xPos = this.offsetX;
                this.yPos += 30;
                this.drawCaption("Beschreibung:", pageWidth, sf, g);
                this.xPos = this.offsetX * 2.1f;
                this.drawProperty(this.itemToPrint.Description, pageWidth, sf, g);

                this.xPos = this.offsetX;
                this.yPos += 30;
                this.drawCaption("Systemobjekt:", pageWidth, sf, g);
                this.xPos = this.offsetX * 2.1f;
                this.drawProperty(this.itemToPrint.IsSystemObject ? "Ja" : "Nein", pageWidth, sf, g);

                this.xPos = this.offsetX;
                this.yPos += 30;
                // From the second page on, pageNo is above 1, so the caption marks the list as
                // continued.
                this.drawCaption(this.pageNo == 1 ? "Eigenschaften:" : "Eigenschaften (Fortsetzung):",
                    pageWidth, sf, g);

                // Property blocks are indented to 1.5 times the left offset, for example 450
                // units.
                this.xPos = this.offsetX * 1.5f;
                float captionHeight = g.MeasureString("A", this.font).Height;
                this.yPos += captionHeight + 20f;
                for(int i = this.lastIndex; i < this.itemToPrint.Properties.Count; i++)
                {
                    PropertyMapping map = this.itemToPrint.Properties[i];
                    // Each property becomes a multi-line block joined with CRLF. Format, unit,
                    // test expression and error message are only added when they are non-empty.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(map.Name);
                    sb.Append(" (");
                    sb.Append(map.DataType.ToString());
                    sb.Append(")\r\nBeschreibung: ");
                    sb.Append(map.Description);
                    sb.Append("\r\nFeld: ");
                    sb.Append(map.FieldName);
                    sb.Append(", Systemobjekt: ");
                    sb.Append(map.IsSystemObject ? "Ja" : "Nein");
                    sb.Append(", Erforderlich: ");
                    sb.Append(map.Required ? "Ja" : "Nein");
                    if(!string.IsNullOrEmpty(map.Format))
                    {
                        sb.Append(", Format: ");
                        sb.Append(map.Format);
                    }
                    if(!string.IsNullOrEmpty(map.Unit))
                    {
                        sb.Append(", Einheit: ");
                        sb.Append(map.Unit);
                    }
                    sb.Append("\r\nStandardwert: ");
                    sb.Append(map.ToString("S"));
                    if(map.RegularExpression.Length > 0)
                    {
                        sb.Append(", Testausdruck: ");
                        sb.Append(map.RegularExpression);
                    }
                    if(map.ValidationErrorMessage.Length > 0)
                    {
                        sb.Append("\r\nFehlermeldung: ");
                        sb.Append(map.ValidationErrorMessage);
                    }
                    
                    this.drawProperty(sb.ToString(), pageWidth, sf, g);
                    // The page break is checked after a block is drawn, so the block that crosses
                    // the limit still goes on this page. Printing continues at the next index, and
                    // another page is requested only if properties remain.
                    if(this.yPos > pageHeight - captionHeight)
                    {
                        this.lastIndex = i + 1;
                        e.HasMorePages = this.lastIndex < this.itemToPrint.Properties.Count;
                        break;
                    }
                }
            }

            this.xPos = this.offsetX;
            // The footer is placed 200 units below the computed page height offset, outside the
            // cursor flow.
            this.yPos = this.offsetY + pageHeight + 200;
            RectangleF rect = new RectangleF(this.xPos, this.yPos, pageWidth, 100);
            sf.Alignment = StringAlignment.Center;
            g.DrawString(string.Format("Visual Energy 4.0 - OBVEZA GmbH - {0:G}", System.DateTime.Now), 
                this.font, Brushes.Black, rect, sf);
            
            g.Dispose();
            // The page counter is raised on every page, so the next page selects the continuation
            // caption.
            pageNo++;
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        private void drawHeading(string heading, float pagewidth, StringFormat sf, Graphics g)
        {
            // Measures the heading within the page width and an 80-unit height, draws it
            // left-aligned and then moves the cursor below it.
            int charFitted, linesFilled;
            SizeF size = new SizeF(pagewidth, 80);
            SizeF layout = g.MeasureString(heading, this.headingFont, size, sf, out charFitted, out linesFilled);
            RectangleF rect = new RectangleF(this.xPos, this.yPos, pagewidth, layout.Height);

            sf.Alignment = StringAlignment.Near;
            g.DrawString(heading, this.headingFont, Brushes.Black, rect, sf);
            this.yPos += layout.Height;
        }

        private void drawCaption(string caption, float pagewidth, StringFormat sf, Graphics g)
        {
            int charFitted, linesFilled;
            SizeF size = new SizeF(pagewidth, 80);
            SizeF layout = g.MeasureString(caption, this.captionFont, size, sf, out charFitted, out linesFilled);
            RectangleF rect = new RectangleF(this.xPos, this.yPos, pagewidth, layout.Height);

            sf.Alignment = StringAlignment.Near;
            g.DrawString(caption, this.captionFont, Brushes.Black, rect, sf);
        }

        private void drawProperty(string value, float pagewidth, StringFormat sf, Graphics g)
        {
            int charFitted, linesFilled;
            SizeF size = new SizeF(pagewidth, float.MaxValue);
            SizeF layout = g.MeasureString(value, this.font, size, sf, out charFitted, out linesFilled);
            RectangleF rect = new RectangleF(this.xPos, this.yPos, pagewidth, layout.Height * linesFilled);

            sf.Alignment = StringAlignment.Near;
            g.DrawString(value, this.font, Brushes.Black, rect, sf);
            this.yPos += layout.Height;
        }        
    }
}
