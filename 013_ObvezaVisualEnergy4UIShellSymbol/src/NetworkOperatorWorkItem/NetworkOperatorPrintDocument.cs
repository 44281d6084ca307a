/*
 * Prints a one-page summary of a network operator: an underlined heading, then caption and value
 * rows for name, number, medium and web address, an address row only when one is set, and a
 * centred footer carrying the print time. The NetworkOperator and Address setters only store data;
 * OnPrintPage reads it when the print job runs. The draw helpers share the _x and _y cursor
 * fields, which OnPrintPage moves between calls to place each row.
 */
using System;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;
using System.Drawing;
using System.Resources;
using Obveza.VisualEnergy4.Definitions.Common;
using System.Drawing.Printing;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.NetworkOperatorWorkItem
{
    class NetworkOperatorPrintDocument : PrintDocument
    {
        private NetworkOperator networkOperator;
        private Address address;
        /// <summary>
        /// Expects a non-null operator, because its Name is read at once to build the document
        /// title.
        /// </summary>
        public Obveza.VisualEnergy4.Definitions.Common.NetworkOperator NetworkOperator
        {
            set
            {
                networkOperator = value;
                DocumentName = string.Format("Netzbetreiber '{0}'", networkOperator.Name);
            }
        }
        public Address Address
        {
            set
            {
                address = value;
            }
        }
        public NetworkOperatorPrintDocument()
			: base()
		{
			Font = new Font("Verdana", 10);
		}

		public NetworkOperatorPrintDocument(Font font)
			: base()
		{
			Font = font;
		}

		#region -	Properties	-
		Font _font;
		/// <summary>
		/// Setting a font also rebuilds the heading and caption fonts from its family, so both
		/// constructors must set it before any printing.
		/// </summary>
		public Font Font
		{
			get { return _font; }
			set
			{
				_font = value;
				_headingFont = new Font(_font.FontFamily, 14, FontStyle.Bold | FontStyle.Underline);
				_itemFont = new Font(_font.FontFamily, Font.Size, FontStyle.Underline);
			}
		}
        #endregion

        #region -	Printing specific fields -

        float _offsetx;
		float _offsety;
		float _x;
		float _y;
		int _pageno;
        #endregion
        #region —	Event overrides —

        /// <summary>
        /// Resets the page counter at the start of every print job.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
		{
			_pageno = 1;

            base.OnBeginPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
            base.OnPrintPage(e);
            // MarginBounds is in hundredths of an inch, while the Document page unit set below is
            // 1/300 inch, so each value is multiplied by 3; a 100-unit left margin gives an offset
            // of 300.
            float pagewidth = e.MarginBounds.Width * 3.0f;
			float pageheight = e.MarginBounds.Height * 3.0f;
			_offsetx = e.MarginBounds.Left * 3.0f;
			_offsety = e.MarginBounds.Top * 3.0f;

			_x = _offsetx;
			_y = _offsety;

			StringFormat sf = StringFormat.GenericTypographic;
			sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
			// Alignment is set per call, so the helpers and the footer can share this one format
			// object.
			sf.SetTabStops(0.0f, new float[] { 300 });

			Graphics g = e.Graphics;
			g.PageUnit = GraphicsUnit.Document;

            // print heading
            drawHeading("Netzbetreiber", pagewidth, sf, g);

            _x = _offsetx;
            _y += 100;

            // With no operator set, the page shows only the heading and the footer.
            if (networkOperator != null)
            {
                drawCaption("Name:", pagewidth, sf, g);
                // Values start at twice the left offset, so with one-inch margins they begin two
                // inches from the paper edge, to the right of their captions.
                _x = _offsetx*2;
                // drawProperty prints a null Name, Number or Url as an empty value.
                drawProperty(networkOperator.Name, pagewidth, sf, g);
                _x = _offsetx;
                // Each row moves the cursor down 75 units, a quarter inch.
                _y += 75;
                drawCaption("Nummer:", pagewidth, sf, g);
                _x = _offsetx * 2;
                drawProperty(networkOperator.Number, pagewidth, sf, g);
                _x = _offsetx;
                _y += 75;
                drawCaption("Medium:", pagewidth, sf, g);
                _x = _offsetx * 2;
                drawProperty(networkOperator.ObisGroupA.ToString(), pagewidth, sf, g);
                _x = _offsetx;
                _y += 75;
                drawCaption("Webadresse:", pagewidth, sf, g);
                _x = _offsetx * 2;
                drawProperty(networkOperator.Url, pagewidth, sf, g);
                _x = _offsetx;
                _y += 75;
                if (address != null)
                {
                    drawCaption("Adresse:", pagewidth, sf, g);
                    _x = _offsetx * 2;
                    drawProperty(address.ToString(), pagewidth, sf, g);
                    _x = _offsetx;
                    _y += 75;
                }
            }
            _x = _offsetx;
			// Puts the footer 200 units, two thirds of an inch, below the bottom margin, in the
			// margin area.
			_y = _offsety + pageheight + 200;

			RectangleF rc = new RectangleF(_x, _y, pagewidth, 100);
			sf.Alignment = StringAlignment.Center;

			g.DrawString(string.Format("Visual Energy 4.0 - OBVEZA GmbH - {0:G}", DateTime.Now), _font, Brushes.Black, rc, sf);

			g.Dispose();

            _pageno++;
			// The whole layout fits on one page, so no further page is requested.
			e.HasMorePages = false;

        }

        private void drawHeading(string heading, float pagewidth, StringFormat sf, Graphics g)
        {
            // The rectangle spans the full margin width, and its height comes from the measured
            // text.
            var size = g.MeasureString(heading, _headingFont, heading.Length, sf);
            RectangleF rc = new RectangleF(_x, _y, pagewidth, size.Height);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(heading, _headingFont, Brushes.Black, rc, sf);
        }
        private void drawCaption(string caption, float pagewidth, StringFormat sf, Graphics g)
        {
            var size = g.MeasureString(caption, _itemFont, caption.Length, sf);
            RectangleF rc = new RectangleF(_x, _y, pagewidth, size.Height);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(caption, _itemFont, Brushes.Black, rc, sf);
        }
        private void drawProperty(string value, float pagewidth, StringFormat sf, Graphics g)
        {
            // A null value is printed as an empty string instead of failing in MeasureString.
            value = value ?? string.Empty;
            var size = g.MeasureString(value, _font, value.Length, sf);
            RectangleF rc = new RectangleF(_x, _y, pagewidth, size.Height);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(value, _font, Brushes.Black, rc, sf);
        }
        Font _headingFont;
        Font _itemFont;
        protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint(e);
		}

		#endregion
    }
}
