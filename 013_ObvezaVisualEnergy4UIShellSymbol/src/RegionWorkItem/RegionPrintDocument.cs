/*
 * Prints a one-page summary of a Region. The page holds a heading, the name and short name, the
 * country when one is set, the city count and a timestamped footer. Callers set Region and
 * CitiesCount before printing; setting Font also derives the heading and caption fonts.
 * OnPrintPage draws in Document units and moves a shared cursor (_x, _y) that the draw helpers
 * read as their top-left corner.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using Obveza.VisualEnergy4.Definitions.Common;
using Region = Obveza.VisualEnergy4.Definitions.Common.Region;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.RegionWorkItem
{
	internal class RegionPrintDocument : PrintDocument
	{
        private Region region;
        /// <summary>
        /// Only printed as a number; it is supplied from outside and never computed here.
        /// </summary>
        private int citiesCount;

        private Font _font;
        private Font _headingFont;
        private Font _itemFont;
        private float _offsetx; 
        private float _offsety;
        private float _x;        
        private float _y;
        private int _pageno;

        public RegionPrintDocument()
        {
            // Goes through the Font setter, so the derived heading and item fonts are created as
            // well.
            Font = new Font("Verdana", 10);
        }

        public RegionPrintDocument(Font font)
        {
            Font = font;
        }

        public Region Region
        {
            set
            {    
                region = value;
                // Sets the name shown for the print job, for example "Region 'North'" for a region
                // named North.
                DocumentName = string.Format("Region '{0}'", region.Name);            
            }
        }

        public int CitiesCount
        {
            set
            {
                citiesCount = value;

            }
        }

        public Font Font
        {
            get { return _font; }
            set
            {
                _font = value;
                // The heading is always 14 pt bold and underlined; captions keep the base size but
                // are underlined. With the default Verdana 10, captions are 10 pt underlined
                // Verdana.
                _headingFont = new Font(_font.FontFamily, 14, FontStyle.Bold | FontStyle.Underline);
                _itemFont = new Font(_font.FontFamily, Font.Size, FontStyle.Underline);  
            }
        }

		protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e)
		{
            // Resets the page counter at the start of each print job.
            _pageno = 1;
			base.OnBeginPrint (e);
		}
	
		protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
		{			
			base.OnPrintPage (e);
            
			// MarginBounds is in hundredths of an inch and GraphicsUnit.Document is 1/300 inch, so
			// the values are multiplied by 3; a 1-inch margin of 100 becomes 300 units.
			float pagewidth = (e.MarginBounds.Width*3);
			float pageheight = (e.MarginBounds.Height*3);
			_offsetx = (e.MarginBounds.Left*3);
			_offsety = (e.MarginBounds.Top*3);
			_x = _offsetx;
			_y = _offsety;

			StringFormat strfmt = StringFormat.GenericTypographic;
			strfmt.FormatFlags = StringFormatFlags.DisplayFormatControl;
			// One tab stop at 300 units, which is one inch.
			strfmt.SetTabStops(0, new float[] { 300 + 0});

			Graphics g = e.Graphics;	
			g.PageUnit = GraphicsUnit.Document;

			drawHeading("Region", pagewidth, strfmt, g);

			_x = _offsetx;
			// Leaves 100 units, a third of an inch, between the heading and the first row.
			_y += 100;
           
            if (this.region != null)
            {
                // Worked example: with an offset of 300 and a caption 450 units wide, Max(600,
                // 750) puts every value at x = 750.
                float valuex = Math.Max(_offsetx * 2, _offsetx + g.MeasureString("Kurzbezeichnung:", _itemFont).Width);
                drawCaption("Name:", pagewidth, strfmt, g);
                // Values start at twice the left offset, or after the widest caption if that ends
                // further right, so captions and values do not overlap.
                _x = valuex;
                drawProperty(this.region.Name, pagewidth, strfmt, g);
                _x = _offsetx;
                _y += 75;

                drawCaption("Kurzbezeichnung:", pagewidth, strfmt, g);
                _x = valuex;
                drawProperty(this.region.ShortName, pagewidth, strfmt, g);
                _x = _offsetx;
                _y += 75;

                // When the region has no country the row is skipped, so the city row moves up by
                // 75 units.
                if (this.region.Country != null)
                {
                    drawCaption("Land:", pagewidth, strfmt, g);
                    _x = valuex;
                    drawProperty(this.region.Country.Name, pagewidth, strfmt, g);
                    _x = _offsetx;
                    _y += 75;
                }

                // Adds a 40-unit gap to set the city count apart from the rows above it.
                _y += 40;
                drawCaption("Städte:", pagewidth, strfmt, g);
                _x = valuex;
                drawProperty(this.citiesCount.ToString(), pagewidth, strfmt, g);
                _x = _offsetx;
                _y += 75;
            }

			_x = _offsetx;
			// The footer starts 200 units below the bottom margin edge, inside the bottom margin
			// area.
			_y = _offsety + pageheight + 200;

			RectangleF trect = new RectangleF(_x, _y, pagewidth, 100);
			strfmt.Alignment = StringAlignment.Center;
			g.DrawString(string.Format("Visual Energy 4.0 - OBVEZA GmbH - {0:G}", DateTime.Now), _font, Brushes.Black, trect, strfmt);

			g.Dispose();

			_pageno++;		
			// Every job is a single page; the page counter is incremented but not used for paging.
			e.HasMorePages = false;  
		}
		

		private void drawHeading(string heading, float pagewidth, StringFormat sf, Graphics g)
		{            
            // Only the measured height is used, to size the rectangle the heading is drawn into.
            SizeF cs = g.MeasureString(heading, _headingFont, heading.Length, sf);
            RectangleF trect = new RectangleF(_x, _y, pagewidth, cs.Height);
			sf.Alignment = StringAlignment.Near;
			g.DrawString(heading, _headingFont, Brushes.Black, trect, sf);
		}

       
        private void drawCaption(string caption, float pagewidth, StringFormat sf, Graphics g)
        {
            SizeF cs = g.MeasureString(caption, _itemFont, caption.Length, sf);
            RectangleF trect = new RectangleF(_x, _y, pagewidth, cs.Height);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(caption, _itemFont, Brushes.Black, trect, sf);
        }

        private void drawProperty(string value, float pagewidth, StringFormat sf, Graphics g)
        {
            // A null value prints as an empty string instead of failing in MeasureString.
            value = value ?? string.Empty;
            SizeF cs = g.MeasureString(value, _font, value.Length, sf);
            RectangleF trect = new RectangleF(_x, _y, pagewidth, cs.Height);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(value, _font, Brushes.Black, trect, sf);
        }

        protected override void OnEndPrint(PrintEventArgs  e)
		{
			base.OnEndPrint (e);
		}      

	}
}
