/*
 * Prints a one-page summary of a symbol. It draws a heading, then German captions with values for
 * name, medium, group, field validity, required information, and the counts of data types,
 * switches and groupings. Next comes the symbol image when image data exists, and last a centered
 * footer with the current date and time. OnPrintPage draws in document units and moves a shared
 * cursor (xPos, yPos) down the page through three helpers. drawHeading and drawProperty advance
 * yPos, but drawCaption does not, so each value lands beside its caption.
 */
using Obveza.VisualEnergy4.Definitions.Common;
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
    internal class SymbolPrintDocument : PrintDocument
    {
        private Symbol itemToPrint;
        private Font font;
        private Font headingFont;
        private Font captionFont;

        private float offsetX;
        private float offsetY;
        private float xPos;
        private float yPos;

        private int pageNo;

        public Symbol Symbol
        {
            set
            {
                // The value must not be null, since its Name is read here to build DocumentName.
                this.itemToPrint = value;
                this.DocumentName = string.Format("Symbol '{0}'", itemToPrint.Name);
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                // Setting the font rebuilds the heading font (14 point, bold and underlined) and
                // the caption font (same size, underlined) from its family. This keeps all three
                // fonts in one family.
                this.font = value;
                this.headingFont = new Font(font.FontFamily, 14, FontStyle.Bold | FontStyle.Underline);
                this.captionFont = new Font(font.FontFamily, this.Font.Size, FontStyle.Underline);
            }
        }

        public SymbolPrintDocument()
            : base()
        {
            // The font is assigned through the Font setter so that the derived heading and caption
            // fonts also exist.
            Font = new Font("Verdana", 10);
        }

        public SymbolPrintDocument(Font font)
            : base()
        {
            this.Font = font;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // The page counter is reset at the start of every print job.
            this.pageNo = 1;

            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // MarginBounds is in hundredths of an inch, while PageUnit is set below to Document
            // (1/300 inch), so every value is multiplied by 3. For example, a left margin of 100
            // becomes offsetX 300.
            float pagewidth = e.MarginBounds.Width * 3.0f;
            float pageheight = e.MarginBounds.Height * 3.0f;
            offsetX = e.MarginBounds.Left * 3.0f;
            offsetY = e.MarginBounds.Top * 3.0f;
            xPos = offsetX;
            yPos = offsetY;

            StringFormat sf = StringFormat.GenericTypographic;
            sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
            // The tab stops line up the Ja/Nein column after each field letter in the validity
            // text.
            sf.SetTabStops(0.0f, new float[] { 300f, 450f, 600f });

            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Document;

            drawHeading("Symbol", pagewidth, sf, g);
            xPos = offsetX;
            yPos = yPos + 40;

            RectangleF rc;

            if (itemToPrint != null)
            {
                drawCaption("Name:", pagewidth, sf, g);
                // Values start at 2.5 times the left offset, so their column follows the margin.
                // With offsetX 300 they start at 750.
                xPos = offsetX * 2.5f;
                drawProperty(itemToPrint.SymbolIndicator, pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30;

                drawCaption("Medium:", pagewidth, sf, g);
                xPos = offsetX * 2.5f;
                drawProperty(itemToPrint.ObisGroupA.ToString(), pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30;

                drawCaption("Gruppe:", pagewidth, sf, g);
                xPos = offsetX * 2.5f;
                drawProperty(itemToPrint.SymbolLibGroup.ToString(), pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30;

                string strChRuleset = string.Empty;

                // Builds one line per validity flag for fields B to G and I, with a tab before Ja
                // or Nein. drawProperty counts the lines and moves yPos past all of them.
                strChRuleset = $"B:\t{(itemToPrint.FieldBIsValid ? "Ja" : "Nein")}\r\nC:\t";
                strChRuleset += $"{(itemToPrint.FieldCIsValid ? "Ja" : "Nein")}\r\nD:\t";
                strChRuleset += $"{(itemToPrint.FieldDIsValid ? "Ja" : "Nein")}\r\nE:\t";
                strChRuleset += $"{(itemToPrint.FieldEIsValid ? "Ja" : "Nein")}\r\nF:\t";
                strChRuleset += $"{(itemToPrint.FieldFIsValid ? "Ja" : "Nein")}\r\nG:\t";
                strChRuleset += $"{(itemToPrint.FieldGIsValid ? "Ja" : "Nein")}\r\nI:\t";
                strChRuleset += $"{(itemToPrint.FieldIIsValid ? "Ja" : "Nein")}";

                drawCaption("Gültigkeit:", pagewidth, sf, g);
                xPos = offsetX * 2.5f;
                drawProperty(strChRuleset, pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30;

                drawCaption("Erf. Informationen:", pagewidth, sf, g);
                xPos = offsetX * 2.5f;
                drawProperty($"BMK: {(itemToPrint.HasBmk ? "Ja" : "Nein")}, Instandhaltung: {(itemToPrint.HasMaintenance ? "Ja" : "Nein")}", pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30;

                drawCaption("Datentypen:", pagewidth, sf, g);
                xPos = offsetX * 2.5f;
                drawProperty(itemToPrint.DataTypeGuids.Count.ToString(), pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30;

                drawCaption("Schalter:", pagewidth, sf, g);
                xPos = offsetX * 2.5f;
                drawProperty(itemToPrint.Switches.Count.ToString(), pagewidth, sf, g);
                xPos = offsetX;
                yPos += 30;

                drawCaption("Gruppierungen:", pagewidth, sf, g);
                xPos = offsetX * 2.5f;
                drawProperty(itemToPrint.Groupings.Count.ToString(), pagewidth, sf, g);
                xPos = offsetX;
                // A larger gap is left here before the optional image.
                yPos += 100;

                // ImageData must not be null. The image is drawn at its own size at the left
                // offset and disposed right after drawing.
                if (itemToPrint.ImageData.Length > 0)
                {
                    drawCaption("Bild:", pagewidth, sf, g);
                    yPos += 80;

                    Image image = itemToPrint.GetImage();
                    g.DrawImageUnscaled(image, (int)offsetX, (int)yPos);
                    image.Dispose();
                }
            }

            xPos = offsetX;
            // The footer sits 200 units below the bottom of the margin area, in a 100-unit-high
            // box centered across the page width.
            yPos = offsetY + pageheight + 200;
            rc = new RectangleF(xPos, yPos, pagewidth, 100);
            sf.Alignment = StringAlignment.Center;

            g.DrawString($"Visual Energy 4.0 - OBVEZA GmbH - {DateTime.Now:G}", font, Brushes.Black, rc, sf);

            g.Dispose();
            pageNo++;
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        /// <summary>
        /// Measures the heading within the page width and a height of at most 80 units. It draws
        /// the heading left-aligned and moves yPos down by the measured height.
        /// </summary>
        private void drawHeading(string heading, float pagewidth, StringFormat sf, Graphics g)
        {
            int chars;
            int rows;
            SizeF sOrig = new SizeF(pagewidth, 80);
            SizeF sMeasured = g.MeasureString(heading, headingFont, sOrig, sf, out chars, out rows);

            RectangleF rcHeader = new RectangleF(xPos, yPos, pagewidth, sMeasured.Height);

            // Alignment is reset to Near because the same StringFormat is shared with the other
            // helpers and with the footer.
            sf.Alignment = StringAlignment.Near;
            g.DrawString(heading, headingFont, Brushes.Black, rcHeader, sf);
            yPos = yPos + sMeasured.Height;
        }

        /// <summary>
        /// Measures and draws like drawHeading but leaves yPos unchanged, so the following
        /// drawProperty writes on the same line further right.
        /// </summary>
        private void drawCaption(string caption, float pagewidth, StringFormat sf, Graphics g)
        {
            int chars;
            int rows;
            SizeF sOrig = new SizeF(pagewidth, 80);
            SizeF sMeasured = g.MeasureString(caption, captionFont, sOrig, sf, out chars, out rows);

            RectangleF rcHeader = new RectangleF(xPos, yPos, pagewidth, sMeasured.Height);

            sf.Alignment = StringAlignment.Near;
            g.DrawString(caption, captionFont, Brushes.Black, rcHeader, sf);
        }

        private void drawProperty(string value, float pagewidth, StringFormat sf, Graphics g)
        {
            int chars;
            int rows;
            // The height is unlimited so that the measured row count covers all lines of the
            // value.
            SizeF sOrig = new SizeF(pagewidth, float.MaxValue);
            SizeF sMeasured = g.MeasureString(value, font, sOrig, sf, out chars, out rows);

            // The drawn box is the measured height times the row count. yPos then moves by the
            // height of one line (measured from "A") per row, so the seven-line validity text
            // advances yPos by seven line heights.
            RectangleF rcHeader = new RectangleF(xPos, yPos, pagewidth, sMeasured.Height * rows);

            sf.Alignment = StringAlignment.Near;
            g.DrawString(value, font, Brushes.Black, rcHeader, sf);
            sMeasured = g.MeasureString("A", font, sOrig, sf);
            yPos = yPos + (sMeasured.Height * rows);
        }
    }
}
