/*
 * Prints a one-page sheet describing a single paint object: an underlined heading, a column of
 * captions with their values, an optional framed picture and a centred footer with the current
 * date and time. All drawing happens in OnPrintPage, which moves a shared cursor (xPos, yPos) down
 * the page. The draw helpers read that cursor, and drawHeading and drawProperty advance it.
 * Setting Font derives the heading and caption fonts, and the object to print must be assigned
 * through Paintobject before printing starts.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.PaintObjectWorkItem
{
    internal class PaintObjectPrintDocument : PrintDocument
    {
        /// <summary>
        /// While this is null, OnPrintPage prints only the heading and the footer.
        /// </summary>
        private PaintObject itemToPrint;

        private Font font;
        private Font headingFont;
        private Font captionFont;

        /// <summary>
        /// Write-only; it also sets DocumentName, the job name the print system shows, so a null
        /// value throws when its Name is read.
        /// </summary>
        public PaintObject Paintobject
        {
            set
            {
                itemToPrint = value;
                DocumentName = string.Format(
                    "Zeichenobjekt '{0}'",
                    itemToPrint.Name);
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                // The heading and caption fonts are rebuilt from the new font's family, so a null
                // font throws here.
                font = value;
                headingFont = new Font(font.FontFamily,
                    14f, FontStyle.Bold | FontStyle.Underline);
                // Font.Size reads the field just assigned, so captions match the body size and
                // differ from it only by the underline.
                captionFont = new Font(font.FontFamily,
                    Font.Size, FontStyle.Underline);
            }
        }

        public PaintObjectPrintDocument()
        {
            // With no font given, the document prints in Verdana 10.
            Font = new Font("Verdana", 10);
        }

        public PaintObjectPrintDocument(Font font)
        {
            Font = font;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Resets the counter at the start of each print job, so printing the same document
            // again starts from page one.
            pageNo = 1;
            base.OnBeginPrint(e);
        }

        /// <summary>
        /// Drawing cursor, read by the draw helpers. drawHeading and drawProperty move yPos down
        /// after they draw.
        /// </summary>
        private float offsetX;
        private float offsetY;
        private float xPos;
        private float yPos;

        private int pageNo;


        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // MarginBounds is in hundredths of an inch and GraphicsUnit.Document is 1/300 inch, so
            // multiplying by 3 converts the margins into drawing units.
            float pageWidth = e.MarginBounds.Width * 3;
            float pageHeight = e.MarginBounds.Height * 3;
            offsetX = e.MarginBounds.Left * 3;
            offsetY = e.MarginBounds.Top * 3;
            xPos = offsetX;
            yPos = offsetY;

            StringFormat sf = StringFormat.GenericTypographic;
            sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
            // One tab stop at 300 units, which is one inch in document units.
            sf.SetTabStops(0f, new float[] { 300f });

            Graphics g = e.Graphics;
            // This must be set before any measuring or drawing so that all positions are in the
            // 1/300-inch units computed above.
            g.PageUnit = GraphicsUnit.Document;

            // Print Heading
            this.drawHeading("Zeichenobjekt", pageWidth, sf, g);

            // Position the Item one line down from the Heading
            xPos = offsetX;
            // Leaves a 40-unit gap below the heading before the first row.
            yPos = yPos + 40;

            if (itemToPrint != null)
            {
                this.drawCaption("Name:", pageWidth, sf, g);
                // Values start at twice the left offset, so with a one-inch left margin (offsetX
                // 300) they begin at 600, two inches in.
                xPos = offsetX * 2;
                this.drawProperty(itemToPrint.Name, pageWidth, sf, g);

                xPos = offsetX;
                // Each row moves down 30 units beyond the single line that drawProperty already
                // advanced.
                yPos = yPos + 30;
                this.drawCaption("Medium:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty(itemToPrint.ObisGroupA.ToString(), pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("Typ:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty(itemToPrint.Type.ToString(), pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("Übertragung:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty(itemToPrint.PotentialAssociation.ToString(), pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("Zählpunkt:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty(itemToPrint.HasMeteringPoint ? "Ja" : "Nein", pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("SymbolB:", pageWidth, sf, g);
                xPos = offsetX * 2;
                // A missing symbol prints the placeholder text instead of throwing on
                // SymbolIndicator.
                this.drawProperty((itemToPrint.SymbolB == null) ? "<kein Symbol>" : itemToPrint.SymbolB.SymbolIndicator, pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("SymbolC:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty((itemToPrint.SymbolC == null) ? "<kein Symbol>" : itemToPrint.SymbolC.SymbolIndicator, pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("SymbolD:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty((itemToPrint.SymbolD == null) ? "<kein Symbol>" : itemToPrint.SymbolD.SymbolIndicator, pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("SymbolE:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty((itemToPrint.SymbolE == null) ? "<kein Symbol>" : itemToPrint.SymbolE.SymbolIndicator, pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("SymbolF:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty((itemToPrint.SymbolF == null) ? "<kein Symbol>" : itemToPrint.SymbolF.SymbolIndicator, pageWidth, sf, g);

                xPos = offsetX;
                yPos = yPos + 30;
                this.drawCaption("SymbolG:", pageWidth, sf, g);
                xPos = offsetX * 2;
                this.drawProperty((itemToPrint.SymbolG == null) ? "<kein Symbol>" : itemToPrint.SymbolG.SymbolIndicator, pageWidth, sf, g);

                xPos = offsetX;
                // Larger 100-unit gap before the picture section.
                yPos = yPos + 100;
                // The caption and frame are drawn only when image bytes exist. No image (null, as
                // a paint object without symbols has) or an empty array prints no picture section.
                if (itemToPrint.ImageData != null && itemToPrint.ImageData.Length > 0)
                {
                    this.drawCaption("Bild:", pageWidth, sf, g);

                    // drawCaption leaves yPos where it was, so the picture is pushed 80 units
                    // below the caption by hand.
                    yPos = yPos + 80;
                    Image img = itemToPrint.GetImage();
                    // The image sits 10 units inside the frame's top-left corner.
                    g.DrawImageUnscaled(img, 10 + (int)offsetX, 10 + (int)yPos);
                    // The frame is sized from the image's pixel size times 3, plus 10 units of
                    // padding on each side.
                    g.DrawRectangle(Pens.Black, offsetX, yPos, img.Width * 3 + 20, img.Height * 3 + 20);
                    // The image from GetImage is disposed once it has been drawn.
                    img.Dispose();
                }
            }

            // Print Footer
            xPos = offsetX;
            // The footer goes below the margin area. With a top margin and height of 1 and 9
            // inches it starts at 300 + 2700 + 200 = 3200 units.
            yPos = offsetY + pageHeight + 200;
            RectangleF footer = new RectangleF(xPos, yPos, pageWidth, 100);
            // The alignment is set after all items are drawn, because each helper resets it to
            // Near on the shared format.
            sf.Alignment = StringAlignment.Center;

            g.DrawString(string.Format("Visual Energy 4.0 - OBVEZA GmbH - {0:G}", DateTime.Now), font, Brushes.Black, footer, sf);

            g.Dispose();
            
            // HasMorePages is never set, so the job ends after this page.
            pageNo++;
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        private void drawHeading(string heading, float pagewidth, StringFormat sf, Graphics g)
        {
            // Measure heading height
            int charFit;
            int charFitWidth;
            // Measurement is limited to 80 units of height across the full page width.
            SizeF layoutSize = new SizeF(pagewidth, 80f);
            SizeF headingSize = g.MeasureString(heading, this.headingFont, layoutSize, sf, out charFit, out charFitWidth);
            RectangleF headingRect = new RectangleF(xPos, yPos, pagewidth, headingSize.Height);
            // Draw Heading
            sf.Alignment = StringAlignment.Near;
            g.DrawString(heading, headingFont, Brushes.Black, headingRect, sf);
            // Move cursor about 1 line down
            yPos = yPos + headingSize.Height;
        }

        /// <summary>
        /// Draws the caption without moving the cursor, so the following value is placed on the
        /// same line at the value column.
        /// </summary>
        private void drawCaption(string caption, float pagewidth, StringFormat sf, Graphics g)
        {
            // Measure caption height
            int charFit;
            int charFitWidth;
            SizeF layoutSize = new SizeF(pagewidth, 80f);
            SizeF headingSize = g.MeasureString(caption, this.captionFont, layoutSize, sf, out charFit, out charFitWidth);
            RectangleF headingRect = new RectangleF(xPos, yPos, pagewidth, headingSize.Height);
            // Draw caption
            sf.Alignment = StringAlignment.Near;
            g.DrawString(caption, captionFont, Brushes.Black, headingRect, sf);
        }

        private void drawProperty(string value, float pagewidth, StringFormat sf, Graphics g)
        {
            // Measure value height
            int charFit;
            int charFitWidth;
            SizeF layoutSize = new SizeF(pagewidth, 80f);
            SizeF headingSize = g.MeasureString(value, font, layoutSize, sf, out charFit, out charFitWidth);
            RectangleF headingRect = new RectangleF(xPos, yPos, pagewidth, headingSize.Height * charFitWidth);
            // Draw value
            sf.Alignment = StringAlignment.Near;
            g.DrawString(value, font, Brushes.Black, headingRect, sf);
            // Move cursor one line down
            headingSize = g.MeasureString("A", font, layoutSize, sf);
            yPos = yPos + headingSize.Height;
        }
    }
}
