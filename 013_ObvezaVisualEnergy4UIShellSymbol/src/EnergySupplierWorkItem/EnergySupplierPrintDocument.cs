/*
 * Prints a single-page sheet of an energy supplier's details: a heading, label and value rows for
 * name, number, medium, web address and an optional address, and a centred footer with the current
 * time. OnPrintPage switches the page unit to Document, which is 1/300 inch. It then moves a
 * shared cursor (_x, _y) down the page, and the three draw helpers read that cursor to place each
 * string. Rows appear only if the EnergySupplier setter, and for the address row the Address
 * setter, were called before printing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

using Obveza.VisualEnergy4.Definitions.Base;                // NamedObjectBase
using Obveza.VisualEnergy4.Definitions.Common;              // EnergySupplier

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.EnergySupplierWorkItem
{
    class EnergySupplierPrintDocument : PrintDocument
    {
        #region Fields

        EnergySupplier energySupplier = null;           // our energysupplier
        Address address = null;                         // our address
        Font _font = null;                              // our used font
        Font _headingFont = null;                       // our used heading font
        Font _itemFont = null;                          // our used item font
        /// <summary>
        /// Offsets and cursor are in Document units. The helpers draw at (_x, _y), so the cursor
        /// must be set before each call.
        /// </summary>
        float _offsetx = 0;                             // our x-offset
        float _offsety = 0;                             // our y-offset
        float _x = 0;                                   // our x-value at current printpos
        float _y = 0;                                   // our y-value at current printpos
        /// <summary>
        /// Reset to 1 when a print job begins and incremented after each printed page.
        /// </summary>
        int _pageno = 0;                                // our current page number
        #endregion

        #region Constructor

        public EnergySupplierPrintDocument()
        {
            // The default base font is Verdana 10, which gives a Verdana 14 bold underlined
            // heading and a Verdana 10 underlined caption font.
            Font = new Font("Verdana", 10);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="font"></param>
        public EnergySupplierPrintDocument(Font font)
        {
            Font = font;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property EnergySupplier
        /// </summary>
        public EnergySupplier EnergySupplier
        {
            set
            {
                energySupplier = value;
                // With a supplier named X, the print queue shows "Energieversorger 'X'".
                DocumentName = string.Format("Energieversorger '{0}'", ((NamedObjectBase)energySupplier).Name);
            }
        }

        /// <summary>
        /// Property Address
        /// </summary>
        public Address Address
        {
            set { address = value; }
        }

        /// <summary>
        /// property Font
        /// </summary>
        public Font Font
        {
            get { return _font; }
            set
            {
                _font = value;
                // Both derived fonts are rebuilt whenever the base font is replaced. The item font
                // keeps the base font's size.
                _headingFont = new Font(_font.FontFamily, 14.0f, FontStyle.Bold | FontStyle.Underline);
                _itemFont = new Font(_font.FontFamily, Font.Size, FontStyle.Underline);
            }
        }

        #endregion

        #region Methods
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            _pageno = 1;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            // MarginBounds is in hundredths of an inch and Document units are 1/300 inch, so
            // multiplying by 3 converts them. For example, a 100 (one inch) left margin becomes
            // 300.
            float width = e.MarginBounds.Width * 3;
            float height = e.MarginBounds.Height * 3;

            _offsetx = e.MarginBounds.Left * 3;
            _offsety = e.MarginBounds.Top * 3;

            _x = _offsetx;
            _y = _offsety;

            StringFormat sf = StringFormat.GenericTypographic;
            sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
            // Sets the first tab stop at 300 units, which is one inch.
            sf.SetTabStops(0, new float[] { 300 });

            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Document;


            // the heading
            drawHeading("Energieversorger", width, sf, g);
            _x = _offsetx;
            _y += 100;
            if (energySupplier != null)
            {
                drawCaption("Name:", width, sf, g);
                // Values start at twice the left offset. With a one-inch margin, captions sit at
                // 300 and values at 600, and each row is 75 units (a quarter inch) below the
                // previous one.
                _x = _offsetx * 2;
                drawProperty(((NamedObjectBase)energySupplier).Name, width, sf, g);
                _x = _offsetx;
                _y += 75;
                drawCaption("Nummer:", width, sf, g);
                _x = _offsetx * 2;
                drawProperty(energySupplier.Number, width, sf, g);
                _x = _offsetx;
                _y += 75;
                drawCaption("Medium:", width, sf, g);
                _x = _offsetx * 2;
                drawProperty(energySupplier.ObisGroupA.ToString(), width, sf, g);
                _x = _offsetx;
                _y += 75;
                drawCaption("Webadresse:", width, sf, g);
                _x = _offsetx * 2;
                drawProperty(energySupplier.Url, width, sf, g);
                _x = _offsetx;
                _y += 75;

                if (this.address != null)
                {
                    drawCaption("Adresse:", width, sf, g);
                    _x = _offsetx * 2;
                    drawProperty(address.ToString(), width, sf, g);
                    _x = _offsetx;
                    _y += 75;
                }
            }

            _x = _offsetx;
            // The footer is placed 200 units below the bottom margin. On Letter paper with
            // one-inch margins, height is 2700 and _offsety is 300, so _y becomes 3200 and the
            // 100-unit footer box ends at the 3300-unit page edge.
            _y = _offsety + height + 200;

            // print company
            RectangleF company = new RectangleF(_x, _y, width, 100.0f);

            // The helpers reset the alignment to Near before each draw, because this shared
            // StringFormat is switched to Center for the footer.
            sf.Alignment = StringAlignment.Center;
            g.DrawString(String.Format("Visual Energy 4.0 - OBVEZA GmbH - {0:G}", DateTime.Now), _font, Brushes.Black, company, sf);

            g.Dispose();

            _pageno++;

            // we need to say if there are more pages to come, so if so we want to say true!
            e.HasMorePages = false;
        }

        private void drawHeading(string heading, float pagewidth, StringFormat sf, Graphics g)
        {
            SizeF layout = g.MeasureString(heading, _headingFont, heading.Length, sf);
            RectangleF rect = new RectangleF(_x, _y, pagewidth, layout.Height);

            // Only the measured height is used. The rectangle always spans the full margin width
            // from the current cursor.
            sf.Alignment = StringAlignment.Near;
            g.DrawString(heading, _headingFont, Brushes.Black, rect, sf);
        }

        private void drawCaption(string caption, float pagewidth, StringFormat sf, Graphics g)
        {
            SizeF layout = g.MeasureString(caption, _itemFont, caption.Length, sf);
            RectangleF rect = new RectangleF(_x, _y, pagewidth, layout.Height);

            sf.Alignment = StringAlignment.Near;
            g.DrawString(caption, _itemFont, Brushes.Black, rect, sf);
        }

        private void drawProperty(string value, float pagewidth, StringFormat sf, Graphics g)
        {
            // The value must not be null, because its Length is read before drawing.
            SizeF layout = g.MeasureString(value, _font, value.Length, sf);
            RectangleF rect = new RectangleF(_x, _y, pagewidth, layout.Height);

            sf.Alignment = StringAlignment.Near;
            g.DrawString(value, _font, Brushes.Black, rect, sf);
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }
        #endregion

    }
}
