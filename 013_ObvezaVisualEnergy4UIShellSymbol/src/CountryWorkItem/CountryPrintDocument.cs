/*
 * Prints one page with a country's name, short name and region count under a heading, plus a
 * timestamped footer. The Country and RegionCount setters supply the data that OnPrintPage reads.
 * The Font setter builds the caption and heading fonts from the base font. OnPrintPage converts
 * the margins to document units and moves a shared _x/_y cursor down the page. The draw helpers
 * render each text at that cursor. Without a country, only the heading and footer are printed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.CountryWorkItem {
	/// <summary>
	/// Druckt die Attribute einer Land Instanz.
	/// </summary>
	internal class CountryPrintDocument : PrintDocument {
		private Country country;
		Font _font;
		Font _headingFont;
		Font _itemFont;
		/// <summary>
		/// Top-left corner of the margin area in document units, recomputed for each page.
		/// </summary>
		float _offsetx;
		float _offsety;
		/// <summary>
		/// Drawing cursor in document units; each draw helper paints at it and OnPrintPage moves
		/// it.
		/// </summary>
		float _x;
		float _y;
		int _pageno;
		int regionCount;

		/// <summary>
		/// Land Instanz.
		/// </summary>
		public Country Country {
			set {
				country = value;
				this.DocumentName = String.Format( "Land '{0}'", country.Name );
			}
		}

		/// <summary>
		/// Anzahl der Regionen.
		/// </summary>
		public int RegionCount {
			set {
				regionCount = value;
			}
		}

		/// <summary>
		/// Druckschriftart aller Zeichen.
		/// </summary>
		public Font Font {
			get {
				return _font;
			}
			set {
				_font = value;
				// The heading size is fixed at 14 points, whatever the base font size is.
				_headingFont = new Font( _font.FontFamily, 14, FontStyle.Bold | FontStyle.Underline );
				// Font.Size reads the base font just assigned, so captions match its size and only
				// add underlining.
				_itemFont = new Font( _font.FontFamily, Font.Size, FontStyle.Underline );
			}
		}

		/// <summary>
		/// Standard Konstruktor.
		/// </summary>
		public CountryPrintDocument() {
			this.Font = new Font( "Verdana", 10 );
		}

		/// <summary>
		/// Mit Angabe der Druckschriftart.
		/// </summary>
		public CountryPrintDocument( Font font ) {
			this.Font = font;
		}

		protected override void OnBeginPrint( PrintEventArgs e ) {
			// Restarts page numbering for each print job.
			_pageno = 1;
			base.OnBeginPrint( e );
		}

		protected override void OnPrintPage( PrintPageEventArgs e ) {
			base.OnPrintPage( e );

			// MarginBounds is in hundredths of an inch and GraphicsUnit.Document is 1/300 inch, so
			// the factor is 3; a 100 left margin becomes an offset of 300.
			float pagewidth = e.MarginBounds.Width * 3;
			float pageheight = e.MarginBounds.Height * 3;
			_offsetx = e.MarginBounds.Left * 3;
			_offsety = e.MarginBounds.Top * 3;
			_x = _offsetx;
			_y = _offsety;

			// Das nachfolgende veränter __nicht__ die Einheit.
			StringFormat sf = StringFormat.GenericTypographic;
			sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
			// The first tab stop is at 300 units, one inch.
			sf.SetTabStops( 0, new float[] { 300.0f } );

			Graphics g = e.Graphics;
			g.PageUnit = GraphicsUnit.Document;

			drawHeading( "Land", pagewidth, sf, g );

			_x = _offsetx;
			// Leaves 100 units, a third of an inch, below the heading.
			_y += 100;

			if ( country != null ) {
				float valuex = Math.Max( _offsetx * 2, _offsetx + g.MeasureString( "Kurzbezeichnung:", _itemFont ).Width );
				drawCaption( "Name:", pagewidth, sf, g );
				// The value column starts at twice the left offset, or after the widest caption if
				// that ends further right, so captions and values do not overlap.
				_x = valuex;
				drawProperty( country.Name, pagewidth, sf, g );

				_x = _offsetx;
				// Each row is 75 units, a quarter inch, high.
				_y += 75;
				drawCaption( "Kurzbezeichnung:", pagewidth, sf, g );
				_x = valuex;
				drawProperty( country.ShortName, pagewidth, sf, g );

				_x = _offsetx;
				_y += 75;
				// The extra 40 units set the region count apart from the name rows.
				_y += 40;
				drawCaption( "Regionen:", pagewidth, sf, g );
				_x = valuex;
				drawProperty( regionCount.ToString(), pagewidth, sf, g );

				_x = _offsetx;
				_y += 75;
			}

			_x = _offsetx;
			// The footer sits 200 units below the bottom margin, with a fixed height of 100 units.
			_y = _offsety + pageheight + 200;
			RectangleF r2 = new RectangleF( _x, _y, pagewidth, 100 );
			sf.Alignment = StringAlignment.Center;
			g.DrawString( String.Format( "Visual Energy 4.0 - OBVEZA GmbH - {0:G}", DateTime.Now ), _font, Brushes.Black, r2, sf );
			g.Dispose();

			_pageno++;
			// All content fits on one page, so printing always stops here.
			e.HasMorePages = false;
		}

		protected override void OnEndPrint( PrintEventArgs e ) {
			base.OnEndPrint( e );
		}

		private void drawHeading( string heading, float pagewidth, StringFormat sf, Graphics g ) {
			// The measured height sizes the rectangle, while its width spans the full page width.
			SizeF s = g.MeasureString( heading, _headingFont, heading.Length, sf );
			RectangleF r1 = new RectangleF( _x, _y, pagewidth, s.Height );
			// Each helper resets alignment to Near, because the footer sets Center on the same
			// StringFormat.
			sf.Alignment = StringAlignment.Near;
			g.DrawString( heading, _headingFont, Brushes.Black, r1, sf );
		}

		private void drawCaption( string caption, float pagewidth, StringFormat sf, Graphics g ) {
			SizeF s = g.MeasureString( caption, _itemFont, caption.Length, sf );
			RectangleF r1 = new RectangleF( _x, _y, pagewidth, s.Height );
			sf.Alignment = StringAlignment.Near;
			g.DrawString( caption, _itemFont, Brushes.Black, r1, sf );
		}

		private void drawProperty( string value, float pagewidth, StringFormat sf, Graphics g ) {
			SizeF s = g.MeasureString( value, _font, value.Length, sf );
			RectangleF r1 = new RectangleF( _x, _y, pagewidth, s.Height );
			sf.Alignment = StringAlignment.Near;
			g.DrawString( value, _font, Brushes.Black, r1, sf );
		}

	}
}
