/*
 * Builds SVG documents as strings for single symbols, paint objects, paint object references,
 * analog elements, default views, one paged distributing-plant schematic with frame and tooltips,
 * and a distribution-plan overview of plant and folder boxes joined by routed links. Static
 * Guid-keyed dictionaries hold the symbol library; the paged schematic refuses to run until the
 * paint object and defaults caches are set, and ReplaceText reads the defaults cache. Each public
 * CreateCode overload builds a graphic fragment and passes it to the private CreateCode, which
 * fills the resource document template's placeholders for size, viewBox, start call, styles,
 * graphic, scripts and definitions. Symbol size and page length come from app settings on first
 * use. Click handlers are built by formatting the configurable action script strings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.DefaultView;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.OnlineData;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using System.Drawing;
using System.Web;
using Switch = Obveza.VisualEnergy4.Definitions.Common.Switch;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
	public static class SvgManager
	{
		/// <summary>
		/// Grid for the distribution-plan overview: a box at Column c and Row r is moved to x = 30
		/// + c*150 and y = 50 + r*140, so column 2, row 1 lands at (330, 190), leaving a 50 wide
		/// column gap and a 40 high row gap.
		/// </summary>
		private const float MarginTop = 50f;
		private const float MarginLeft = 30f;
		private const float RowHeight = 100f;
		private const float RowMargin = 40f;
		private const float ColWidth = 100f;
		private const float ColMargin = 50f;

		#region PaintObject-Cache

		/// <summary>
		/// Each cache stays null until its SymbolLib… setter runs; the getters then return empty
		/// arrays, and the Add…/Remove… methods do nothing.
		/// </summary>
		private static Dictionary<Guid, Symbol> symbolsCache;
		private static Dictionary<Guid, PaintObject> paintObjectsCache;
		private static Dictionary<Guid, DataType> dataTypesCache;
		private static Dictionary<Guid, Default> defaultsCache;

		public static Symbol[] SymbolLibSymbols
		{
			get
			{
				// Returns a new array of the dictionary's values in enumeration order, so changing
				// the array does not change the cache.
				if (symbolsCache == null) return new Symbol[0];
				return symbolsCache.Values.ToArray();
			}
			// Replaces the whole cache. The new dictionary is assigned to the field before the
			// loop, so a duplicate Guid throws ArgumentException while the items added before it
			// are already in the cache.
			set
			{
				symbolsCache = new Dictionary<Guid, Symbol>();
				foreach (Symbol sym in value)
				{
					symbolsCache.Add(sym.Guid, sym);
				}
			}
		}

		/// <summary>
		/// Same pattern as SymbolLibSymbols: a null cache reads as an empty array, and setting
		/// replaces the dictionary keyed by Guid.
		/// </summary>
		public static PaintObject[] SymbolLibPaintObjects
		{
			get
			{
				if (paintObjectsCache == null) return new PaintObject[0];
				return paintObjectsCache.Values.ToArray();
			}
			set
			{
				paintObjectsCache = new Dictionary<Guid, PaintObject>();
				foreach (PaintObject po in value)
				{
					paintObjectsCache.Add(po.Guid, po);
				}
			}
		}

		/// <summary>
		/// Same pattern as SymbolLibSymbols, for data types.
		/// </summary>
		public static DataType[] SymbolLibDataTypes
		{
			get
			{
				if (dataTypesCache == null) return new DataType[0];
				return dataTypesCache.Values.ToArray();
			}
			set
			{
				dataTypesCache = new Dictionary<Guid, DataType>();
				foreach (DataType dt in value)
				{
					dataTypesCache.Add(dt.Guid, dt);
				}
			}
		}

		/// <summary>
		/// Same pattern as SymbolLibSymbols. ReplaceText looks defaults up here by DefaultGuid, and
		/// the paged plant CreateCode throws if this cache was never set.
		/// </summary>
		public static Default[] SymbolLibDefaults
		{
			get
			{
				if (defaultsCache == null) return new Default[0];
				return defaultsCache.Values.ToArray();
			}
			set
			{
				defaultsCache = new Dictionary<Guid, Default>();
				foreach (Default def in value)
				{
					defaultsCache.Add(def.Guid, def);
				}
			}
		}


		#endregion

		#region Öffentliche Eigenschaften

		/// <summary>
		/// Skriptcode, der aufzurufen ist, wenn der Benutzer auf einen
		/// Verteilungsordner klickt. Dabei werden die folgenden Argumente
		/// übergeben:
		/// <list type="number">
		/// <item>
		/// <description>
		/// GUID des Verteilungsordners
		/// </description>
		/// </item>
		/// <item>
		/// <description>
		/// Pfad des Verteilungsordners
		/// </description>
		/// </item>
		/// </list>
		/// </summary>
		public static string ShowDistributionPlanFolderActionScript { get; set; }

		/// <summary>
		/// Skriptcode, der aufzurufen ist, wenn der Benutzer auf eine
		/// Verteilung klickt. Dabei werden die folgenden Argumente
		/// übergeben:
		/// <list type="number">
		/// <item>
		/// <description>
		/// GUID der Verteilung
		/// </description>
		/// </item>
		/// <item>
		/// <description>
		/// Registerkarte, die zu öffnen ist
		/// </description>
		/// </item>
		/// <item>
		/// <description>
		/// Pfad der Verteilung
		/// </description>
		/// </item>
		/// </list>
		/// </summary>
		public static string ShowDistributingPlantActionScript { get; set; }

		/// <summary>
		/// Skriptcode, der aufzurufen ist, wenn der Benutzer auf ein
		/// Symbol einer Standardansicht klickt. Dabei werden die folgenden
		/// Argumente übergeben:
		/// <list type="number">
		/// <item>
		/// <description>
		/// GUID der Standardansicht
		/// </description>
		/// </item>
		/// <item>
		/// <description>
		/// Item-ID der Standardansicht
		/// </description>
		/// </item>
		/// </list>
		/// </summary>
		public static string ShowDefaultViewActionScript { get; set; }

		/// <summary>
		/// Skriptcode, der aufzurufen ist, wenn der Benutzer auf einen
		/// Messpunkt klickt. Dabei werden die folgenden Argumente
		/// übergeben:
		/// <list type="number">
		/// <item>
		/// <description>
		/// GUID
		/// </description>
		/// </item>
		/// <item>
		/// <description>
		/// Ast
		/// </description>
		/// </item>
		/// </list>
		/// </summary>
		public static string ShowMeteringPointDataActionScript { get; set; }

		/// <summary>
		/// Composite format string. The paged plant CreateCode formats it with the plant Guid as
		/// {0} and the page number as {1}; while it is empty the resulting queryDataUrl is empty.
		/// </summary>
		private static string queryDataOfDistributingPlantUrl = "";

		public static string QueryDataOfDistributingPlantUrl
		{
			get { return queryDataOfDistributingPlantUrl; }
			set { queryDataOfDistributingPlantUrl = value; }
		}

		/// <summary>
		/// Composite format string whose {0}, {1} and {2} receive the literal tokens %SERVER_ID%,
		/// %ITEM_ID% and %SESSION_ID% in the default-view CreateCode.
		/// </summary>
		private static string sendDataToEbusMasterUrl = "";

		public static string SendDataToEbusMasterUrl
		{
			get { return sendDataToEbusMasterUrl; }
			set { sendDataToEbusMasterUrl = value; }
		}

		/// <summary>
		/// Composite format string that gets the same three tokens as {0}..{2} plus the view's
		/// ItemId as {3}.
		/// </summary>
		private static string queryDataOfDefaultViewUrl = "";

		public static string QueryDataOfDefaultViewUrl
		{
			get { return queryDataOfDefaultViewUrl; }
			set { queryDataOfDefaultViewUrl = value; }
		}

		/// <summary>
		/// While null, GetSvgStyles loads it from SvgStyleCollection.AvailableStyles on first use
		/// and keeps that array.
		/// </summary>
		public static SvgStyle[] SvgStyles { get; set; }

		/// <summary>
		/// Set to 800 by the static constructor, and DefaultViewPopupHeight to 400.
		/// </summary>
		public static double DefaultViewPopupWidth { get; set; }

		public static double DefaultViewPopupHeight { get; set; }

		/// <summary>
		/// Breite eines Symbols in Pixel (Preview)
		/// </summary>
		public static double SymbolWidth
		{
			get
			{
				// Read from the symbolWidth app setting on first access and kept; a missing or
				// empty setting gives 60. Double.Parse uses the current culture, so the decimal
				// separator in the setting must match it.
				if (symbolWidth == null)
				{
					try
					{
						String sw = ConfigurationManager.AppSettings.Get("symbolWidth");
						symbolWidth = (!String.IsNullOrEmpty(sw) ? Double.Parse(sw) : 60);
					}
					catch (Exception Err)
					{
						Log.LogEntry(99, Err.ToString(), LogCategories.General | LogCategories.Troubleshooting, TraceEventType.Error);
					}
				}
				return symbolWidth.Value;
			}
		}

		/// <summary>
		/// Höhe eines Symbols in Pixel
		/// </summary>
		public static double SymbolHeight
		{
			get
			{
				if (symbolHeight == null)
				{
					try
					{
						String sh = ConfigurationManager.AppSettings.Get("symbolHeight");
						symbolHeight = (!String.IsNullOrEmpty(sh) ? Double.Parse(sh) : 60);
					}
					catch (Exception Err)
					{
						Log.LogEntry(99, Err.ToString(), LogCategories.General | LogCategories.Troubleshooting, TraceEventType.Error);
					}
				}
				return symbolHeight.Value;
			}
		}

		/// <summary>
		/// Anzahl der Zeichenelemente, die in einer Seite dargestellt werden
		/// </summary>
		private static int paintObjectsPerPage = int.MinValue;

		public static int PaintObjectsPerPage
		{
			get
			{
				// int.MinValue marks "not read yet". A missing or empty setting gives 10. If
				// parsing fails, the error is logged and the marker itself is returned, so the
				// setting is read again on the next access.
				if (paintObjectsPerPage == int.MinValue)
				{
					try
					{
						String pos = ConfigurationManager.AppSettings.Get("paintObjectsPerPage");
						paintObjectsPerPage = (!String.IsNullOrEmpty(pos) ? Int32.Parse(pos) : 10);
					}
					catch (Exception Err)
					{
						Log.LogEntry(99, Err.ToString(), LogCategories.General | LogCategories.Troubleshooting, TraceEventType.Error);
					}
				}
				return paintObjectsPerPage;
			}
		}

		/// <summary>
		/// null means the setting has not been read yet; see SymbolWidth and SymbolHeight.
		/// </summary>
		private static double? symbolWidth = null;

		private static double? symbolHeight = null;

		#endregion

		#region Initialisierung

		/// <summary>
		/// Puts the popup size defaults in place before any member is used, and leaves SvgStyles
		/// null so GetSvgStyles loads the library styles.
		/// </summary>
		static SvgManager()
		{
			SvgStyles = null;
			DefaultViewPopupWidth = 800;
			DefaultViewPopupHeight = 400;
		}

		#endregion

		/// <summary>
		/// Both overloads return true once the file is written, and false after logging any
		/// exception.
		/// </summary>
		public static bool CreateFile(string fullPath, StringBuilder documentXml)
		{
			return SvgManager.WriteCode(fullPath, documentXml);
		}

		public static bool CreateFile(string folderName, string fileName, StringBuilder documentXml)
		{
			return SvgManager.WriteCode(folderName, fileName, documentXml);
		}

		/// <summary>
		/// Creates the target directory first so the writer can open the file. StreamWriter
		/// replaces an existing file and writes UTF-8.
		/// </summary>
		private static bool WriteCode(string fullPath, StringBuilder documentXml)
		{
			try
			{
				String path = Path.GetDirectoryName(fullPath);
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				using (TextWriter writer = new StreamWriter(fullPath))
				{
					writer.Write(documentXml);
				}
				return true;
			}
			catch (Exception Err)
			{
				Log.LogEntry(99, Err.ToString(), LogCategories.Troubleshooting | LogCategories.DataAccess, TraceEventType.Error);
			}
			return false;
		}

		/// <summary>
		/// Joins folder and file name with Path.Combine; an absolute fileName makes Path.Combine
		/// ignore folderName.
		/// </summary>
		private static bool WriteCode(string folderName, string fileName, StringBuilder documentXml)
		{
			return WriteCode(Path.Combine(folderName, fileName), documentXml);
		}

		/// <summary>
		/// Renders one page of a distributing plant as a full SVG document: a lettered and numbered
		/// frame with an info table, the plant's paint object references from
		/// CreateSvg(DistributingPlant…), and a hidden tooltip for each eBus master data source
		/// that targets a text element. page 0 takes every reference; page p takes references p*n-n
		/// through p*n-1, where n is PaintObjectsPerPage.
		/// </summary>
		public static StringBuilder CreateCode(DistributingPlant distributingPlant, IEnumerable<PaintObjectReference> paintObjectReferences, string projectName, string locationName, TimeZoneInfo locationTimeZoneInfo, string userName, int page, double translateX, double translateY, double scaleFactor, bool addScriptHandlers, bool hideInactiveLayers, bool addPagePreviewSvg)
		{
			// Both checks run before any drawing. ReplaceText later reads defaultsCache without a
			// null check.
			if (paintObjectsCache == null) throw new InvalidOperationException("Die Auflistung der Zeichenobjekte muss vor Darstellung einer Verteilung gesetzt werden!");
			if (defaultsCache == null) throw new InvalidOperationException("Die Auflistung der Vorgaben muss vor Darstellung einer Verteilung gesetzt werden!");

			#region Koordinaten

			// Columns follow the page length (10 by default); the frame always has 10 rows,
			// matching the 10 symbol rows used elsewhere in this method.
			int colCount = PaintObjectsPerPage;
			int rowCount = 10;

			double headerTop = 20;

			double symbolWidth = SymbolWidth;
			double symbolHeight = SymbolHeight;

			double infoBoxHeight = 20;

			double infoBoxLeft = 20;
			double infoBoxTop = 20;

			double noteBoxWidth = 20;
			double noteBoxHeight = SymbolHeight;

			double noteBoxLeft = 20;

			int noteBoxCount = 3;

			int noteIndex = 1;

			// One third of a symbol row, so the four info lines need 4/3 rows; with a height of 60
			// each line is 20 high.
			double noteBoxLabelWidth = SymbolHeight / 3;

			double propBoxWidth = 100;
			// Used as the width of the value cells in the info table. With the defaults: 3*60 -
			// 100 + 20 = 100, so the label and value cells together cover the last three columns
			// (180) plus 20.
			double propBoxLeft = noteBoxCount * SymbolWidth - propBoxWidth + infoBoxTop;

			#endregion

			// Invariant culture keeps '.' as the decimal separator in every SVG coordinate and
			// path this method writes.
			CultureInfo ci = CultureInfo.InvariantCulture;

			// Svg-Objekt-Kontener
			SvgElements svgContainer = new SvgElements();

			#region Rahmen

			// rect1Id goes to every frame box and rect2Id to the three corner colour bars.
			string rect1Id = "rectangle01";
			string rect2Id = "rectangle02";

			// Farbleiste links unten
			svgContainer.Add(new SvgPolygon(String.Format(ci, "M {0},{1} l {2},-{3} l 0,{3} z",
				translateX, headerTop + translateY, noteBoxLeft, headerTop), rect2Id));

			#endregion

			#region Spalten

			// Header cells on top: cell i starts at x = translateX + 20 + i*SymbolWidth. Its label
			// is the reference's number across pages, so with 10 per page, page 2 shows 11 to 20.
			for (int i = 0; i < colCount; i++)
			{
				var left = i * SymbolWidth + translateX + noteBoxLeft;
				var top = translateY;
				var height = headerTop;
				var width = symbolWidth;

				// Kästchen
				svgContainer.Add(new SvgRectangle(left, top, width, height, rect1Id));

				// Positionsbezeichnung
				int index = ((page - 1) * PaintObjectsPerPage) + i + 1;
				string text = index.ToString(CultureInfo.CurrentCulture);
				svgContainer.Add(new SvgText(left + 23, top + 12, text, 7));
			}

			// Farbleiste oben
			svgContainer.Add(new SvgPolygon(String.Format(ci, "M {0},{1} l {2},{3} l -{2},0 z",
				translateX + noteBoxLeft + colCount * SymbolWidth, translateY, noteBoxLeft, headerTop), rect2Id));
			#endregion

			#region Zeilen

			// Row cells on the left, labelled from ASCII codes 65 + i, so 10 rows give A to J. Row
			// i starts at y = 20 + i*SymbolHeight, and the label sits 28 below the top of the row.
			for (int i = 0; i < rowCount; i++)
			{
				var left = translateX;
				var top = i * SymbolHeight + translateY + headerTop;
				var height = symbolHeight;
				var width = noteBoxLeft;

				// Kästchen
				svgContainer.Add(new SvgRectangle(left, top, width, height, rect1Id));

				// Positionsbezeichnung
				ASCIIEncoding enc = new ASCIIEncoding();
				byte[] b = { (byte)(65 + i) };
				string text = enc.GetString(b);
				svgContainer.Add(new SvgText(left + 5, top + 28, text, 7));
			}

			// Farbleiste unten
			svgContainer.Add(new SvgPolygon(String.Format(ci, "M {0},{1} l {2},0 l 0,{3} z",
				translateX, rowCount * SymbolHeight + headerTop + translateY, noteBoxLeft, infoBoxHeight), rect2Id));
			#endregion

			#region Kästchen unten

			// Bottom cells only under the first colCount - 3 columns (7 with the defaults),
			// numbered 1..7 on every page; the last three columns hold the info table.
			for (int i = 0; i < colCount - noteBoxCount; i++)
			{
				var left = i * SymbolWidth + translateX + noteBoxLeft;
				var top = rowCount * SymbolHeight + translateY + headerTop;
				var height = infoBoxHeight;
				var width = symbolWidth;

				// Kästchen
				svgContainer.Add(new SvgRectangle(left, top, width, height, rect1Id));

				// Positionsbezeichnung
				int nr = i + 1;
				string text = nr.ToString(CultureInfo.CurrentCulture);
				svgContainer.Add(new SvgText(left + 23, top + 12, text, 7));
			}

			#endregion

			#region Kästchen rechts

			for (int i = 0; i < rowCount - noteIndex; i++)
			{
				var left = colCount * SymbolWidth + translateX + noteBoxLeft;
				var top = i * SymbolHeight + translateY + headerTop;
				var height = noteBoxHeight;
				var width = noteBoxWidth;

				// Kästchen
				svgContainer.Add(new SvgRectangle(left, top, width, height, rect1Id));

				// Positionsbezeichnung
				ASCIIEncoding enc = new ASCIIEncoding();
				byte[] b = { (byte)(65 + i) };
				string text = enc.GetString(b);
				svgContainer.Add(new SvgText(left + 5, top + 28, text, 7));
			}
			#endregion

			#region Kästchen unten rechts
			// Four info lines in the last frame row, starting at column colCount - 3. With the
			// defaults, left = 7*60 + 20 = 440 and line i's top = 9*60 + 20 + i*20; each line has
			// a 100 wide label cell and a propBoxLeft wide value cell.
			for (int i = 0; i < 4; i++)
			{
				var left = (colCount - noteBoxCount) * SymbolWidth + translateX + noteBoxLeft;
				var top = (rowCount - 1) * SymbolHeight + translateY + (i * noteBoxLabelWidth) + headerTop;
				var height = noteBoxLabelWidth;
				var width = propBoxWidth;
				// Kästchen
				svgContainer.Add(new SvgRectangle(left, top, width, height, rect1Id));
				width = propBoxLeft;
				svgContainer.Add(new SvgRectangle(left + propBoxWidth, top, width, height, rect1Id));

				// Moves the text start 2 right and 12 down inside the cell; the value text is
				// placed propBoxWidth further right.
				left += 2;
				top += 12;

				switch (i)
				{
					case 0:
						svgContainer.Add(new SvgText(left, top, Properties.Resources.Location, 7));
						svgContainer.Add(new SvgText(left + propBoxWidth, top, String.Format("{0}, {1}", EscapeXml(projectName), EscapeXml(locationName)), 7));
						break;
					case 1:
						svgContainer.Add(new SvgText(left, top, Properties.Resources.DistributingPlantName, 7));
						svgContainer.Add(new SvgText(left + propBoxWidth, top, String.Format(CultureInfo.CurrentCulture,
							"{0}, {1}, {2} {3}", EscapeXml(distributingPlant.Name), EscapeXml(distributingPlant.Location),
							Properties.Resources.Page, page), 7));
						break;
					case 2:
						// The timestamp is the time when the document is built, converted from UTC
						// into the location's time zone and formatted in the current culture.
						DateTime dateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, locationTimeZoneInfo);
						svgContainer.Add(new SvgText(left, top, Properties.Resources.Date, 7));
						svgContainer.Add(new SvgText(left + propBoxWidth, top, String.Format(CultureInfo.CurrentCulture,
							"{0} {1}", dateTime.ToShortDateString(), dateTime.ToShortTimeString()), 7));
						break;
					case 3:
						svgContainer.Add(new SvgText(left, top, Properties.Resources.User, 7));
						svgContainer.Add(new SvgText(left + propBoxWidth, top, EscapeXml(userName), 7));
						break;
				}
			}
			#endregion

			// Output nesting: an outer scaled group holding the frame, the plant drawing shifted
			// by (10,10), an empty status group and the tooltip group.
			StringBuilder svgCode = new StringBuilder();

			// The translation is written already multiplied by scaleFactor, with 2 decimals for
			// the translation and 3 for the scale.
			svgCode.AppendFormat(ci, "<g transform=\"translate({0:F2},{1:F2}) scale({2:F3})\">",
				translateX * scaleFactor, translateY * scaleFactor, scaleFactor);

			svgCode.Append("<!-- Rahmen und Informationen -->");
			svgCode.Append("<g>");
			svgCode.Append(svgContainer.ToSvg());
			svgCode.Append("</g>");

			// The frame elements are already serialized into svgCode, so the container is emptied.
			svgContainer.Clear();

			svgCode.Append(String.Format(ci, "<g transform=\"translate({0},{1})\">", 10, 10));
			svgCode.Append(CreateSvg(distributingPlant, paintObjectReferences, hideInactiveLayers, page));
			svgCode.Append("</g>");

			#region Einfügen der Fehlermeldungen

			// Empty group with a fixed id, left for client scripts to fill.
			svgCode.Append("<g id='statusLabelsContainer'></g>");

			#endregion

			#region Einfügen der Tooltips

			// One tooltip per matching text element is appended inside this group.
			svgCode.Append("<g id='toolTipsContainer'>");

			// sb is a composite format template: {0} element id, {1},{2} tooltip position, {3},{4}
			// error-panel position relative to the tooltip. The resource labels are inserted now,
			// so any brace in them is read as a format item by the String.Format call below.
			StringBuilder sb = new StringBuilder();
			sb.Append("<g id='{0}..ToolTip' visibility='hidden' transform='translate({1},{2})'>");
			sb.Append("<rect id='{0}..ToolTip..Rect' fill='#FFE97F' fill-opacity='1' x='0' y='0' rx='10' ry='10' width='240' height='60' stroke='#000000' stroke-width='1' stroke-linejoin='round' stroke-miterlimit='1'></rect>");
			sb.AppendFormat("<text fill='#000000' font-family='Arial' font-size='8pt' font-weight='900' text-anchor='start' x='6' y='12'>{0}</text>", Properties.Resources.Quality);
			sb.Append("<text fill='#000000' font-family='Arial' font-size='8pt' text-anchor='end' x='230' y='12'>-</text>");
			sb.AppendFormat("<text fill='#000000' font-family='Arial' font-size='8pt' font-weight='900' text-anchor='start' x='6' y='26'>{0}</text>", Properties.Resources.TimeStamp);
			sb.Append("<text fill='#000000' font-family='Arial' font-size='8pt' text-anchor='end' x='230' y='26'>-</text>");
			sb.AppendFormat("<text fill='#000000' font-family='Arial' font-size='8pt' font-weight='900' text-anchor='start' x='6' y='40'>{0}</text>", Properties.Resources.Value);
			sb.Append("<text fill='#000000' font-family='Arial' font-size='8pt' text-anchor='end' x='230' y='40'>-</text>");
			sb.AppendFormat("<text fill='#000000' font-family='Arial' font-size='8pt' font-weight='900' text-anchor='start' x='6' y='54'>{0}</text>", Properties.Resources.BusDevice);
			sb.Append("<text fill='#000000' font-family='Arial' font-size='8pt' text-anchor='end' x='230' y='54'>-</text>");

			// Fehlermeldung

			// Dieses Objekt wird bei einem Fehlerzustand eingeblendet
			sb.Append("<g id='{0}..ToolTip..Error' visibility='hidden' transform='translate({3},{4})'>");
			sb.Append("<rect fill='#ffdddd' fill-opacity='1' x='0' y='0' rx='10' ry='10' width='240' height='120' stroke='#000000' stroke-width='1' stroke-linejoin='round' stroke-miterlimit='1'></rect>");
			sb.Append("<text fill='#FF0000' font-family='Arial' font-size='6pt' text-anchor='start' x='6' y='20'></text>");
			sb.Append("</g>");

			sb.Append("</g>");

			// index0 counts every reference, including ones on other pages, and uses the same page
			// rule as CreateSvg(DistributingPlant…), so tooltips are only made for drawn
			// references.
			int index0 = 0;
			foreach (var poRef in paintObjectReferences)
			{

				// Example with 10 per page: page 3 keeps indexes 20 to 29.
				if (page == 0 || (index0 >= (page - 1) * PaintObjectsPerPage &&
					index0 < (page * PaintObjectsPerPage)))
				{
					double localX = 0;
					double localY = 60;
					// The column comes from poRef.Ordinal modulo the page length, not from index0.
					// Ordinal 13 with 10 per page and width 60 gives 20 + 3*60 = 200.
					double localXOffset = infoBoxLeft + (poRef.Ordinal % PaintObjectsPerPage * SymbolWidth);

					// For the last column on a page, the tooltip is moved one symbol width to the
					// left.
					if (index0 % PaintObjectsPerPage == (PaintObjectsPerPage - 1))
					{
						localXOffset = localXOffset - SymbolWidth;
					}

					// References without online data sources cannot have tooltips and are skipped.
					var symbolReferences = poRef.GetSymbolReferences().Where((item) => item.OnlineDataSources.Count > 0).ToArray();

					foreach (var sr in symbolReferences)
					{
						double localYOffset = 0;

						// The tooltip row follows the slot the reference fills. AddDefaultSvg puts
						// SymbolB at Y = SymbolHeight, so slot B gets 20 + 2*60 = 140 with the
						// defaults; a reference in no listed slot keeps 0.
						if (sr.Equals(poRef.SymbolB))
						{
							localYOffset = infoBoxTop + (symbolHeight * 2);
						}
						else if (sr.Equals(poRef.SymbolC))
						{
							localYOffset = infoBoxTop + (symbolHeight * 3);
						}
						else if (sr.Equals(poRef.SymbolD))
						{
							localYOffset = infoBoxTop + (symbolHeight * 4);
						}
						else if (sr.Equals(poRef.SymbolE))
						{
							localYOffset = infoBoxTop + (symbolHeight * 5);
						}
						else if (sr.Equals(poRef.SymbolF))
						{
							localYOffset = infoBoxTop + (symbolHeight * 6);
						}
						else if (sr.Equals(poRef.SymbolG))
						{
							localYOffset = infoBoxTop + (symbolHeight * 7);
						}
						else if (sr.Equals(poRef.SymbolI))
						{
							// SymbolI is drawn at row 8, so its tooltip is at 20 + 9*SymbolHeight.
							// Its error panel moves two symbol widths sideways (left in the page's
							// last column) and one row up, instead of the default (0, 60).
							localYOffset = infoBoxTop + (symbolHeight * 9);

							if (index0 % PaintObjectsPerPage == (PaintObjectsPerPage - 1))
							{
								localX = -2 * SymbolWidth;
							}
							else
							{
								localX = 2 * SymbolWidth;
							}
							localY = -SymbolHeight;
						}

						// Only eBus master sources aimed at an SvgElement that exists in the
						// symbol's layers and is an SvgText get a tooltip.
						foreach (var ovr in sr.OnlineDataSources)
						{
							var osOvr = ovr as EbusMasterOnlineDataSource;
							if (osOvr != null)
							{
								if (osOvr.TargetType == Base.ObjectType.SvgElement)
								{
									var element = sr.SymbolLayers.FindSvgElement(osOvr.TargetID);
									if (element != null)
									{
										if (element is SvgText)
										{
											// Same "ID<symbol>..<element>" id that
											// CreateSvg(SymbolReference, bool) uses in its
											// showToolTip/hideToolTip handlers, so the handler
											// finds this group as id + "..ToolTip".
											string id = String.Format("ID{0}..{1}", sr.Guid.ToString("N"),
												element.Guid.ToString("N"));
											// The template is filled once per data source, so two
											// sources on the same element produce two groups with
											// the same id.
											svgCode.Append(String.Format(sb.ToString(), id,
												localXOffset,
												localYOffset,
												localX,
												localY));
										}
									}
								}
							}
						}

					}
				}
				// Counts outside the page test so that paging is by position in the list.
				index0++;
			}

			svgCode.Append("</g>"); // tooltips

			#endregion

			svgCode.Append("</g>");

			// Document extent: with translate 0 and the defaults, the width is 10*60 + 20 + 20 =
			// 640 and the height is 10*60 + 20 + 20 = 640.
			float newWidth = Convert.ToSingle(translateX + (PaintObjectsPerPage * SymbolWidth) + noteBoxLeft + infoBoxTop);
			float newHeight = Convert.ToSingle(translateY + (10 * SymbolHeight) + headerTop + infoBoxLeft);

			// An empty size leaves out the width and height attributes, so only the viewBox sets
			// the coordinate system.
			SizeF size = SizeF.Empty;
			RectangleF viewBox = new RectangleF(0, 0, newWidth, newHeight);

			// Without script handlers, the document has no start call and no script code.
			if (addScriptHandlers)
			{
				// Builds the query URL from the plant Guid and page, and loads the
				// distributing-plant query script rather than the default-view one. No send-data
				// URL variable is written.
				StringBuilder functionCode = GetScriptCode(true, String.Format(QueryDataOfDistributingPlantUrl, distributingPlant.Guid, page), false, String.Empty, false, true);
				return CreateCode(svgCode, "initQueryData(evt)", size, viewBox, functionCode);
			}
			else
			{
				return CreateCode(svgCode, size, viewBox);
			}
		}

		/// <summary>
		/// Preview of a single paint object: its SVG is scaled by scaleFactor, and the viewBox is
		/// the given width and height with no explicit document size.
		/// </summary>
		public static StringBuilder CreateCode(PaintObject paintObject, double translateX, double translateY, double scaleFactor, double width, double height, bool drawSymbolBorders, bool drawSymbolPositionLetters)
		{
			if (paintObject == null)
				throw new ArgumentNullException("paintObject");

			StringBuilder grafikXml = new StringBuilder();
			grafikXml.AppendFormat(CultureInfo.InvariantCulture, "<g transform='scale({0})'>", scaleFactor);
			grafikXml.Append(CreateSvg(paintObject, drawSymbolBorders, drawSymbolPositionLetters, false, translateX, translateY));
			grafikXml.Append("</g>");
			// Only this viewBox limits the visible area, because the size stays empty.
			RectangleF viewBox = new RectangleF(0, 0, Convert.ToSingle(width), Convert.ToSingle(height));
			SizeF size = SizeF.Empty;
			return CreateCode(grafikXml, size, viewBox);
		}

		/// <summary>
		/// Like the PaintObject overload, but the caller supplies both the document size and the
		/// viewBox.
		/// </summary>
		public static StringBuilder CreateCode(PaintObjectReference paintObjectReference, double translateX, double translateY, double scaleFactor, bool drawSymbolBorders, bool drawSymbolPositionLetters, SizeF size, RectangleF viewBox)
		{
			if (paintObjectReference == null)
				throw new ArgumentNullException("paintObjectReference");

			StringBuilder grafikXml = new StringBuilder();
			grafikXml.AppendFormat(CultureInfo.InvariantCulture, "<g transform='scale({0})'>", scaleFactor);
			grafikXml.Append(CreateSvg(paintObjectReference, drawSymbolBorders, drawSymbolPositionLetters, false, translateX, translateY));
			grafikXml.Append("</g>");
			return CreateCode(grafikXml, size, viewBox);
		}

		/// <summary>
		/// Uses the symbol size plus a 10 margin as both width and height. With translate 5 and
		/// size 60 that is 75 by 75.
		/// </summary>
		public static StringBuilder CreateCode(Symbol symbol, double translateX, double translateY, double scaleFactor, bool drawSymbolBorders)
		{
			var width = Convert.ToSingle(translateX + SymbolWidth + 10);
			var height = Convert.ToSingle(translateY + SymbolHeight + 10);
			return CreateCode(symbol, width, height, translateX, translateY, scaleFactor, drawSymbolBorders);
		}

		/// <summary>
		/// The viewBox is recomputed from the translation and symbol size. The size is the viewBox
		/// times scaleFactor, so 70 by 70 at scale 2 gives 140 by 140.
		/// </summary>
		public static StringBuilder CreateCode(Symbol symbol, double width, double height, double translateX, double translateY, double scaleFactor, bool drawSymbolBorders)
		{
			if (symbol == null)
				throw new ArgumentNullException("symbol");

			StringBuilder grafikXml = new StringBuilder();
			grafikXml.AppendFormat(CultureInfo.InvariantCulture, "<g transform=\"translate({0:F2},{1:F2}) scale({2:F3})\">",
				translateX, translateY, scaleFactor);
			AddSymbolBordersSvg(drawSymbolBorders, grafikXml);
			grafikXml.Append(CreateSvg(symbol, false));
			grafikXml.Append("</g>");

			var newWidth = Convert.ToSingle(translateX + SymbolWidth + 10);
			var newHeight = Convert.ToSingle(translateY + SymbolHeight + 10);

			var viewBox = new RectangleF(0, 0, newWidth, newHeight);
			// Converting scaleFactor to float before multiplying keeps the size in SizeF's float
			// type.
			var size = new SizeF(viewBox.Width * (float)scaleFactor, viewBox.Height * (float)scaleFactor);

			return CreateCode(grafikXml, size, viewBox);
		}

		/// <summary>
		/// The border is drawn inside the transformed group, so it moves and scales with the
		/// symbol; its 0.25 stroke scales too.
		/// </summary>
		private static void AddSymbolBordersSvg(bool drawSymbolBorders, StringBuilder grafikXml)
		{
			if (drawSymbolBorders)
			{
				grafikXml.AppendFormat(CultureInfo.InvariantCulture,
					"<rect x=\"0\" y=\"0\" width=\"{0}\" height=\"{1}\" style=\"fill:none;stroke:#444444;stroke-width:0.25\"/>",
					SymbolWidth, SymbolHeight);
			}
		}

		/// <summary>
		/// Potential-coloured variant: like the plain symbol overload, but the drawing is shifted 5
		/// more in each direction and the layers are rendered with the potentials map.
		/// </summary>
		public static StringBuilder CreateCode(Symbol symbol, double translateX, double translateY, double scaleFactor, bool drawSymbolBorders, Dictionary<string, Potential> potentials)
		{
			if (symbol == null)
				throw new ArgumentNullException("symbol");

			CultureInfo ci = CultureInfo.InvariantCulture;

			StringBuilder grafikXml = new StringBuilder();
			// The extra 5 offset is not included in the viewBox below, which still only adds 10 to
			// the translation plus symbol size.
			grafikXml.AppendFormat(ci, "<g transform=\"translate({0:F2},{1:F2}) scale({2:F3})\">",
				translateX + 5, translateY + 5, scaleFactor);
			AddSymbolBordersSvg(drawSymbolBorders, grafikXml);
			grafikXml.Append(CreateSvg(symbol, potentials));
			grafikXml.Append("</g>");

			var width = Convert.ToSingle(translateX + SymbolWidth + 10);
			var height = Convert.ToSingle(translateY + SymbolHeight + 10);

			var viewBox = new RectangleF(0, 0, width, height);
			var size = new SizeF(viewBox.Width * (float)scaleFactor, viewBox.Height * (float)scaleFactor);

			return CreateCode(grafikXml, size, viewBox);
		}

		/// <summary>
		/// The analog element is scaled inside the group. Its viewBox is 1.2 × Size wide and 1.1 ×
		/// Size high plus the translation; Size 100 at translate 0 gives 120 by 110.
		/// </summary>
		public static StringBuilder CreateCode(SvgAnalog svgAnalog, double translateX, double translateY, double scaleFactor)
		{
			if (svgAnalog == null)
				throw new ArgumentNullException("svgAnalog");

			StringBuilder grafikXml = new StringBuilder();
			grafikXml.AppendFormat(CultureInfo.InvariantCulture, "<g transform=\"translate({0:F2},{1:F2}) scale({2:F3})\">",
				translateX, translateY, scaleFactor);
			grafikXml.Append(svgAnalog.ToSvg());

			grafikXml.Append("</g>");

			// The analog element's Size sets the viewBox here instead of the symbol size settings.
			var newWidth = translateX + (svgAnalog.Size * 1.2);
			var newHeight = translateY + (svgAnalog.Size * 1.1);

			var viewBox = new RectangleF(0, 0, (float)newWidth, (float)newHeight);
			var size = new SizeF(viewBox.Width * (float)scaleFactor, viewBox.Height * (float)scaleFactor);

			return CreateCode(grafikXml, size, viewBox);
		}

		/// <summary>
		/// Default-view document: a header script with server, device and session placeholders and
		/// the view id, the view's own script code, the view's SVG elements, and, if
		/// addFunctionCall is set, the query and send-data scripts. The document is not stretched
		/// to full size.
		/// </summary>
		public static StringBuilder CreateCode(View defaultView, double translateX, double translateY, double scaleFactor, SizeF size, RectangleF viewBox, bool addFunctionCall, string pathToScript = null)
		{
			var ci = CultureInfo.InvariantCulture;
			var grafikXml = new StringBuilder();

			// XML comments may not contain "--", so it is removed from the name after escaping.
			grafikXml.AppendFormat(@"<!-- Standardansicht {0} -->", EscapeXml(defaultView.Name).Replace("--", ""));

			grafikXml.AppendLine(@"<script type=""text/ecmascript"">");
			grafikXml.AppendLine(@"  <![CDATA[");
			// %SERVER_ID%, %ITEM_ID% and %SESSION_ID% are written as literal tokens; this method
			// does not replace them.
			grafikXml.AppendLine(@"    var serverid  = '%SERVER_ID%';");
			grafikXml.AppendLine(@"    var deviceid  = '%ITEM_ID%';");
			grafikXml.AppendLine(@"    var sessionid = '%SESSION_ID%';");
			grafikXml.AppendLine(String.Format(@"    var viewid='{0}';", defaultView.ItemId));
			grafikXml.AppendLine(@"  ]]>");
			grafikXml.AppendLine(@"</script>");

			grafikXml.AppendLine(@"<!-- View-Scripte -->");
			grafikXml.AppendLine(@"<script type=""text/ecmascript"">");
			grafikXml.AppendLine(@"  <![CDATA[");
			grafikXml.Append(defaultView.ScriptCode);
			grafikXml.AppendLine(@"  ]]>");
			grafikXml.AppendLine(@"</script>");

			grafikXml.AppendLine(@"<!-- SVG-Grafik -->");

			grafikXml.AppendFormat(ci, "<g transform=\"translate({0:F2},{1:F2}) scale({2:F3})\">", translateX, translateY, scaleFactor);

			grafikXml.AppendFormat(@"<g id=""DefaultView-ContentLayer"" transform=""translate(0,0)"" >");

			// The view's datapoints are used only to skip analog elements that have a matching
			// datapoint Id.
			var d = defaultView.Datapoints();

			foreach (SvgElement se in defaultView.SvgElements)
			{
				if (se is SvgAnalog)
				{
					// An SvgAnalog is left out when a datapoint has the same Id; other element
					// types are always written.
					if (d.FirstOrDefault((item) => item.Id.Equals(se.Id)) != null)
					{
						continue;
					}
				}
				grafikXml.Append(se.ToSvg());
			}

			grafikXml.Append("</g>");



			grafikXml.Append("</g>");

			// The tokens also go into the URLs, so they stay in place until the document is
			// served.
			string queryDataUrl = String.Format(QueryDataOfDefaultViewUrl,
				"%SERVER_ID%",
				"%ITEM_ID%",
				"%SESSION_ID%",
				defaultView.ItemId);

			// The send-data URL is made from the same three tokens, without the item id.
			string sendDataToEbusMasterUrl = String.Format(SendDataToEbusMasterUrl,
				"%SERVER_ID%",
				"%ITEM_ID%",
				"%SESSION_ID%");

			string functionCall = "";

			// Online mode asks the parent frame for svgContentReady (any error ignored) and starts
			// initQueryData. Offline mode calls initOffline only if the view script defines it,
			// and adds no script code.
			if (addFunctionCall)
			{
				functionCall = "try { parent.svgContentReady(); } catch (e) { } initQueryData(evt);";
			}
			else
			{
				functionCall = "typeof initOffline=='function' ? initOffline() : undefined;";
			}

			// Adds queryDataUrl, sendDataUrl and the default-view query script; pathToScript null
			// makes GetScriptCode use "../../Scripts".
			StringBuilder functionCode = addFunctionCall ? GetScriptCode(true, queryDataUrl, true, sendDataToEbusMasterUrl, true, false, pathToScript) : new StringBuilder();

			return CreateCode(grafikXml,
				functionCall,
				size, viewBox, functionCode, false);
		}

		/// <summary>
		/// Shortest path into the template: no start call, no script code, not full size.
		/// </summary>
		private static StringBuilder CreateCode(StringBuilder grafikXml, SizeF size, RectangleF viewBox)
		{
			StringBuilder functionCode = new StringBuilder();
			return CreateCode(grafikXml, "", size, viewBox, functionCode);
		}

		private static StringBuilder CreateCode(StringBuilder grafikXml, string functionCall, SizeF size, RectangleF viewBox, StringBuilder scriptCode)
		{
			return CreateCode(grafikXml, functionCall, size, viewBox, scriptCode, false);
		}

		/// <summary>
		/// Fills the template. Order: size, viewBox, start call, styles, graphic, script, defs. On
		/// any exception it logs and returns an empty builder, so callers get empty output instead
		/// of an exception.
		/// </summary>
		private static StringBuilder CreateCode(StringBuilder grafikXml, string functionCall, SizeF size, RectangleF viewBox, StringBuilder scriptCode, bool fullSize)
		{
			try
			{
				StringBuilder xmlDocument = new StringBuilder();
				xmlDocument.Append(Properties.Resources.SvgDocumentTemplate);

				// Dokumentgröße
				if (fullSize)
				{
					// fullSize takes priority over size; a non-empty size writes width and height
					// in invariant culture, and otherwise the placeholder is removed.
					xmlDocument.Replace("%SIZE%", "width=\"100%\" height=\"100%\"");
				}
				else if (!size.Equals(SizeF.Empty))
				{
					xmlDocument.Replace("%SIZE%", string.Format(CultureInfo.InvariantCulture, "width=\"{0}\" height=\"{1}\"", size.Width, size.Height));
				}
				else
				{
					xmlDocument.Replace("%SIZE%", string.Empty);
				}

				// Ausschnitt
				if (viewBox.IsEmpty)
				{
					// An empty viewBox removes the attribute; the inner check repeats the same
					// test, so in this branch the format is always used.
					xmlDocument.Replace("%VIEWBOX%", string.Empty);
				}
				else
				{
					// Written as "left top width height", e.g. "0 0 640 640", in invariant
					// culture.
					xmlDocument.Replace("%VIEWBOX%", !viewBox.Equals(RectangleF.Empty) ? string.Format(CultureInfo.InvariantCulture, "viewBox=\"{0} {1} {2} {3}\"", viewBox.Left, viewBox.Top, viewBox.Width, viewBox.Height) : String.Empty);
				}

				// Aufrufparameter
				xmlDocument.Replace("%FUNCTION_CALL%", functionCall);

				// Stile
				xmlDocument.Replace("<!--STYLE-->", GetSvgStyles());

				String statusLabel = "";
				String errorLabel = "";

				// Fehlerzeile
				errorLabel = "<text id=\"ErrorLabel\" x=\"20\" y=\"712\" font-size=\"10pt\" fill=\"red\"></text>";
				// Changes the caller's builder: both labels are inserted at the start of
				// grafikXml. The error label is inserted first and the status label then goes in
				// front of it, so the order is status (y 700), then error (y 712).
				grafikXml.Insert(0, errorLabel);

				// Statuszeile
				statusLabel = "<text id=\"StatusLabel\" x=\"20\" y=\"700\" font-size=\"10pt\" fill=\"black\"></text>";
				// Both labels are empty text elements with fixed ids; scripts fill them.
				grafikXml.Insert(0, statusLabel);

				// Grafik
				xmlDocument.Replace("<!--GRAFIK-->", grafikXml.ToString());

				// Skriptcode
				xmlDocument.Replace("<!--SCRIPT-->", scriptCode.ToString());

				// Every gradient, every marker that exists and every pattern is defined in every
				// document, whether used or not; %ID% becomes the enum member name.
				StringBuilder definitionsCode = new StringBuilder();

				#region Verläufe
				// Enum.GetValues gives the members in order of their underlying values, so the
				// defs have the same order in every document.
				foreach (SvgGradients grad in Enum.GetValues(typeof(SvgGradients)))
				{
					definitionsCode.Append(SvgGradient.GetGradient(grad).XmlText.Replace("%ID%", grad.ToString()));
				}
				#endregion

				#region Markierungen
				foreach (SvgMarkers mark in Enum.GetValues(typeof(SvgMarkers)))
				{
					// Markers that GetMarker returns as null are skipped; gradients and patterns
					// have no such check.
					if (SvgMarker.GetMarker(mark) != null)
					{
						definitionsCode.Append(SvgMarker.GetMarker(mark).XmlText.Replace("%ID%", mark.ToString()));
					}
				}
				#endregion

				#region Muster
				foreach (SvgPatterns pat in Enum.GetValues(typeof(SvgPatterns)))
				{
					// Patterns get fill none and a black stroke in place of their %fill% and
					// %stroke% tokens.
					string pt = SvgPattern.GetPattern(pat).XmlText;
					pt = pt.Replace("%ID%", pat.ToString());
					pt = pt.Replace("%fill%", "none");
					pt = pt.Replace("%stroke%", "#000000");
					definitionsCode.Append(pt);
				}
				#endregion

				xmlDocument.Replace("<!--DEFS-->", definitionsCode.ToString());

				return xmlDocument;
			}
			catch (Exception err)
			{
				// Log id 3 separates template failures from the id 99 used elsewhere in this
				// class.
				Log.LogEntry(3, err.ToString(), LogCategories.General | LogCategories.Troubleshooting, TraceEventType.Error);
				return new StringBuilder();
			}
		}

		/// <summary>
		/// Builds the script blocks the template's &lt;!--SCRIPT--&gt; marker receives: optional
		/// queryDataUrl and sendDataUrl variables, an openPopup helper, fourteen library script
		/// references under pathToScript, and up to two page-specific query scripts.
		/// </summary>
		private static StringBuilder GetScriptCode(bool addQueryDataUrlVariable, string queryDataUrl, bool addSendDataUrlVariable, string sendDataUrl, bool addDefaultViewScriptFileReference, bool addDistributingPlantScriptFileReference, string pathToScript = null)
		{
			// Default relative script root; the default-view CreateCode passes its own path
			// through.
			if (pathToScript == null) pathToScript = "../../Scripts";
			StringBuilder functionCode = new StringBuilder();

			if (addQueryDataUrlVariable)
			{
				functionCode.AppendLine(@"<script type=""text/ecmascript"">");
				functionCode.AppendLine(@"  <![CDATA[");
				// The URL goes into a double-quoted JavaScript string in CDATA without escaping,
				// so it must not contain double quotes.
				functionCode.AppendLine(String.Format(@"    var queryDataUrl=""{0}"";", queryDataUrl));
				functionCode.AppendLine(@"  ]]>");
				functionCode.AppendLine(@"</script>");
			}

			if (addSendDataUrlVariable)
			{
				functionCode.AppendLine(@"<script type=""text/ecmascript"">");
				functionCode.AppendLine(@"  <![CDATA[");
				functionCode.AppendLine(String.Format(@"    var sendDataUrl=""{0}"";", sendDataUrl));
				functionCode.AppendLine(@"  ]]>");
				functionCode.AppendLine(@"</script>");
			}

			// openPopup hands url and size to openWindow on parent, or else on top.
			functionCode.AppendLine(@"<script type=""text/ecmascript"">");
			functionCode.AppendLine(@"  <![CDATA[");
			functionCode.AppendLine(@"    function openPopup (url,width,height) {");
			functionCode.AppendLine(@"      if ((typeof parent != 'undefined') && (parent.openWindow != 'undefined')) {");
			functionCode.AppendLine(@"        parent.openWindow(url,width,height);");
			functionCode.AppendLine(@"      } else if ((typeof top != 'undefined') && (top.openWindow != 'undefined')) {");
			functionCode.AppendLine(@"        top.openWindow(url,width,height);");
			functionCode.AppendLine(@"      }");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"  ]]>");
			functionCode.AppendLine(@"</script>");

			// The order of these references is the order the browser loads them in.
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgCircleClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgContainerClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgLineClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgPathClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgRectangleClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgTextClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgAnalogClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgScaleClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgTrendClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/SvgTSpanClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/taskClass.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/scheduler.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/getURLFacade.js""></script>");
			functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/queryData.js""></script>");

			// The two flags pick which query script is loaded: the default-view CreateCode sets
			// the first, the paged plant CreateCode the second.
			if (addDefaultViewScriptFileReference)
			{
				functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/queryDefaultViewData.js""></script>");
			}

			if (addDistributingPlantScriptFileReference)
			{
				functionCode.AppendLine(@"<script type=""text/ecmascript"" xlink:href=""" + pathToScript + @"/Svg/queryDistributingPlantData.js""></script>");
			}

			return functionCode;
		}

		/// <summary>
		/// Returns one ".key style" rule per entry, then a rule that turns off text selection for
		/// every text element.
		/// </summary>
		private static string GetSvgStyles()
		{
			// Loaded once; later changes to AvailableStyles are only picked up after SvgStyles is
			// set to null again.
			if (SvgStyles == null)
			{
				SvgStyles = SvgStyleCollection.AvailableStyles.ToArray();
			}

			var sb = new StringBuilder();
			foreach (SvgStyle s in SvgStyles)
			{
				// The key becomes a class selector, so style keys must be valid CSS class names.
				sb.Append(String.Format(@".{0} {1}" + "\r\n", s.Key, s.Style));
			}
            // Für einfache Text-Elemente soll kein Selektieren möglich sein
            sb.AppendLine(@"text {-webkit-touch-callout: none;-webkit-user-select: none;-khtml-user-select: none;-moz-user-select: none;-ms-user-select: none;user-select: none;}");
			return sb.ToString();
		}

		/// <summary>
		/// null or empty gives "". Single and double quotes are removed, not escaped, and the rest
		/// goes through SecurityElement.Escape for &amp;, &lt; and &gt;. Example: Main "A" &amp; B
		/// becomes Main A &amp;amp; B. Without quotes, the result can sit inside the quoted
		/// attributes and script strings built in this class.
		/// </summary>
		public static string EscapeXml(string str)
		{
			if (String.IsNullOrEmpty(str))
			{
				return String.Empty;
			}
			// Removing the quotes also means SecurityElement.Escape never produces &apos; or
			// &quot;.
			str = str.Replace("'", "");
			str = str.Replace("\"", "");
			return System.Security.SecurityElement.Escape(str);
		}

		/// <summary>
		/// Width of a plant box in the overview: 100 for each started block of nine connections
		/// below the busbar.
		/// </summary>
		private static float CalculateWidth(DistributingPlant plant, IEnumerable<PaintObjectReference> paintObjectReferences)
		{
            PaintObjectReference[] paintObjectInputs =
                paintObjectReferences.Where((item) =>
                    item.Type == PaintObjectType.Input).ToArray();

            PaintObjectReference[] paintObjectOutputs =
				paintObjectReferences.Where((item) =>
					item.Type == PaintObjectType.Output &&
					item.ConnectorType == ConnectorType.Distribution).ToArray();

            // Inputs count with any connector type; outputs count only with
            // ConnectorType.Distribution.
            var count = Math.Max(paintObjectInputs.Length, paintObjectOutputs.Length);

			// Float division then Floor: counts 0..8 give 1, 9..17 give 2, 20 gives 3, i.e. widths
			// 100, 200, 300.
			float width = 1 + (float)Math.Floor((float)(count / 9f));

			return width * 100;
		}

		/// <summary>
		/// Adds four elements for a metering point at absolute plan coordinates: a white 104×16
		/// label box centred 38 above (x1, y1), two centred text lines for name and identification,
		/// and a clickable circle offset below (x1, y1). Hovering the circle shows the three label
		/// elements by id.
		/// </summary>
		private static void CreateMeteringPointLink(List<SvgElement> hyperlinkElements, float x1, float y1, float offset, PaintObjectReference poRef)
		{
			// The ids come from the metering point Guid and are the ids that
			// hideMeteringPointPanels hides when the page loads.
			string rectName = String.Format("rectName_{0}", poRef.MeteringPoint.Guid.ToString("N"));
			string textName = String.Format("textName_{0}", poRef.MeteringPoint.Guid.ToString("N"));
			string textId = String.Format("textId_{0}", poRef.MeteringPoint.Guid.ToString("N"));

			// BMK
			SvgRectangle rect = new SvgRectangle(x1 - 52, y1 - 38, 104, 16);
			// The box spans x1 - 52 to x1 + 52 and y1 - 38 to y1 - 22; the text lines below are at
			// y1 - 32 and y1 - 24.
			rect.Id = rectName;
			rect.FillStyle = SvgFillStyles.Color;
			rect.FillColor = Color.White;
			rect.StrokeWidth = 1;
			rect.StrokeColor = Color.Black;
			hyperlinkElements.Add(rect);

			// Name
			SvgText svgTextName = new SvgText(x1, y1 - 32, poRef.MeteringPoint.Name);

			// Text longer than 35 characters is cut to 35 plus "...": a 40-character name becomes
			// 38 characters.
			if (svgTextName.Text.Length > 35)
			{
				svgTextName.Text = svgTextName.Text.Substring(0, 35) + "...";
			}
			svgTextName.Id = textName;
			svgTextName.TextAnchor = SvgTextAnchor.Middle;
			hyperlinkElements.Add(svgTextName);

			// Id
			SvgText svgTextId = new SvgText(x1, y1 - 24, poRef.MeteringPoint.Identification);

			if (svgTextId.Text.Length > 35)
			{
				svgTextId.Text = svgTextId.Text.Substring(0, 35) + "...";
			}
			svgTextId.Id = textId;
			svgTextId.TextAnchor = SvgTextAnchor.Middle;
			hyperlinkElements.Add(svgTextId);

			// Punkt auf der Verbindungsleitung der Geräte
			SvgCircle circle = new SvgCircle(x1, y1 + offset, 4, 4);
			circle.FillStyle = SvgFillStyles.Color;
			circle.FillColor = Color.White;
			circle.StrokeWidth = 1;
			// Without a configured action script the circle has no click handler but still shows
			// the labels on hover.
			if (!String.IsNullOrEmpty(SvgManager.ShowMeteringPointDataActionScript))
			{
				circle.OnClick = String.Format(SvgManager.ShowMeteringPointDataActionScript, poRef.MeteringPoint.Guid, EscapeXml(poRef.MeteringPoint.Name));
			}
			// The show and hide handlers use showElement and hideElement from CreateScriptCode.
			circle.OnMouseOver = String.Format("showElement(evt,'{0}');showElement(evt,'{1}');showElement(evt,'{2}');", rectName, textName, textId);
			circle.OnMouseOut = String.Format("hideElement(evt,'{0}');hideElement(evt,'{1}');hideElement(evt,'{2}');", rectName, textName, textId);
			circle.Cursor = SvgCursor.Pointer;
			hyperlinkElements.Add(circle);
		}

		/// <summary>
		/// Picks the plants whose parent folder is the given folder, or Guid.Empty for the plan's
		/// root, and draws them together with the child folders.
		/// </summary>
		public static StringBuilder CreateDistributionPlanCode(DistributionPlan distributionPlan, Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> allPlantsOfDistributionPlan,
			DistributionPlanFolder folder, DistributionPlanFolder[] childs, double translateX, double translateY, double scaleFactor)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;

            DistributingPlant[] plants;
            // Plants with a ParentFolderGuid not equal to the chosen folder are not drawn as local
            // plants, but AppendPlantSvg can still add them through links.
            if (folder == null)
            {
                plants = allPlantsOfDistributionPlan.Keys.Where(x => x.ParentFolderGuid == Guid.Empty).ToArray();
            }
            else
            {
                plants = allPlantsOfDistributionPlan.Keys.Where(x => x.ParentFolderGuid == folder.Guid).ToArray();
            }
			return CreatePlantsSvgXml(allPlantsOfDistributionPlan, plants, childs, translateX, translateY, scaleFactor, ci);
		}

		/// <summary>
		/// Runs in phases: build containers for plants (following links) and folders, give each
		/// local plant and child folder its grid position, turn the collected PlantLinks into
		/// paths, add metering point overlays, then wrap everything in a draggable, zoomable root
		/// group and fill the template with script code that hides the overlays on load.
		/// </summary>
		private static StringBuilder CreatePlantsSvgXml(Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> allPlantsOfDistributionPlan,
			DistributingPlant[] localPlants, DistributionPlanFolder[] childs, double translateX, double translateY, double scaleFactor, CultureInfo ci)
		{
			// Containers, link paths, external-link labels and metering point elements all go into
			// this one list, in that order, which is also the drawing order.
			SvgElements svgObjects = new SvgElements();
			Dictionary<Guid, SvgContainer> svgContainers = new Dictionary<Guid, SvgContainer>();

			// Alle Links zwischen den Verteilungen
			List<PlantLink> links = new List<PlantLink>();

			// Filled with each box width by the Append… methods.
			Dictionary<Guid, float> widthOfContainers = new Dictionary<Guid, float>();
			var meteringPointLinks = new List<SvgElement>();

			// Verteilungen in Container packen
			for (var j = 0; j < localPlants.Length; j++)
			{
				var item = localPlants[j];

				// Containers of linked plants outside localPlants are added too; only local plants
				// and child folders are positioned in the loops below.
				AppendPlantSvg(allPlantsOfDistributionPlan, localPlants, svgObjects, svgContainers,
					links, item, allPlantsOfDistributionPlan[item], widthOfContainers, meteringPointLinks);

			}

			// Alle Container durchgehen
			for (var j = 0; j < childs.Length; j++)
			{
				var item = childs[j];
				AppendFolderSvg(allPlantsOfDistributionPlan, localPlants, svgObjects, svgContainers,
					links, item, widthOfContainers, meteringPointLinks);
			}

			// Container in Raster einordnen
			int maxRow = 0;
			int maxCol = 0;
			foreach (var item in localPlants)
			{
				if (svgContainers.ContainsKey(item.Guid))
				{
					// Same formula as the constants above: Column 1, Row 2 gives (180, 330).
					var left = MarginLeft + item.Column * (ColWidth + ColMargin);
					var top = MarginTop + item.Row * (RowHeight + RowMargin);

					SvgContainer sc = svgContainers[item.Guid];
					sc.TranslateX = left;
					sc.TranslateY = top;
					maxCol = Math.Max(maxCol, item.Column);
					maxRow = Math.Max(maxRow, item.Row);
				}
			}
			// Folders use the same grid as plants, so a folder and a plant in the same cell are
			// drawn on top of each other.
			foreach (var item in childs)
			{
				if (svgContainers.ContainsKey(item.Guid))
				{
					var left = MarginLeft + item.Column * (ColWidth + ColMargin);
					var top = MarginTop + item.Row * (RowHeight + RowMargin);

					SvgContainer sc = svgContainers[item.Guid];
					sc.TranslateX = left;
					sc.TranslateY = top;
					maxCol = Math.Max(maxCol, item.Column);
					maxRow = Math.Max(maxRow, item.Row);
				}
			}


			// Verbindungen zeichnen
			foreach (var link in links)
			{
				string path = "";

				// A Source.Point equal to PointF.Empty marks a source outside the drawn boxes.
				// Real points always include the 30/50 margins, so (0,0) never stands for a real
				// end. The path runs from 50 below the target up to it and ends in an arrowhead.
				if (link.Source.Point.Equals(PointF.Empty))
				{
					// The external label is placed at the lower end of the stub and rotated -90°,
					// so it reads upward beside the line.
					path = String.Format(ci, "M{0},{1}", link.Target.Point.X, link.Target.Point.Y + 50);
					path += String.Format(ci, " V{0}", link.Target.Point.Y);
					path += " l-2,5 m4,0 l-2,-5";

					SvgText svgExtLeft = new SvgText(0, 0, EscapeXml(link.Source.PlantName));
					svgExtLeft.FillColor = Color.DarkBlue;
					svgExtLeft.StrokeColor = Color.DarkBlue;
					svgExtLeft.FontSize = 6;
					svgExtLeft.TextDecoration = SvgTextDecoration.Underline;
					svgExtLeft.TranslateX = link.Target.Point.X + 2.5;
					svgExtLeft.TranslateY = link.Target.Point.Y + 50 + 3;
					svgExtLeft.Rotation = -90;
					svgExtLeft.TextAnchor = SvgTextAnchor.End;
					if (!String.IsNullOrEmpty(ShowDistributingPlantActionScript))
					{
						// The action script gets the plant Guid, tab index 0 and the escaped name
						// as {0}, {1} and {2}.
						int initTabIndex = 0;
						svgExtLeft.OnClick = String.Format(ShowDistributingPlantActionScript,
							link.Source.PlantGuid, initTabIndex, SvgManager.EscapeXml(link.Source.PlantName));
						svgExtLeft.Cursor = SvgCursor.Pointer;
					}
					svgObjects.Add(svgExtLeft);

				}
				else if (link.Target.Point.Equals(PointF.Empty))
				{
					path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
					path += String.Format(ci, " V{0}", link.Source.Point.Y + 50);
					path += " l-2,-5 m4,0 l-2,5";

					SvgText svgExtLeft = new SvgText(0, 0, EscapeXml(link.Target.PlantName));
					svgExtLeft.FillColor = Color.DarkBlue;
					svgExtLeft.StrokeColor = Color.DarkBlue;
					svgExtLeft.FontSize = 6;
					svgExtLeft.TextDecoration = SvgTextDecoration.Underline;
					svgExtLeft.TranslateX = link.Source.Point.X + 2.5;
					svgExtLeft.TranslateY = link.Source.Point.Y + 50 + 3;
					svgExtLeft.Rotation = -90;
					svgExtLeft.TextAnchor = SvgTextAnchor.End;
					if (!String.IsNullOrEmpty(ShowDistributingPlantActionScript))
					{
						int initTabIndex = 0;
						svgExtLeft.OnClick = String.Format(ShowDistributingPlantActionScript,
							link.Target.PlantGuid, initTabIndex, SvgManager.EscapeXml(link.Target.PlantName));
						svgExtLeft.Cursor = SvgCursor.Pointer;
					}
					svgObjects.Add(svgExtLeft);

				}
				else
				{
					path = CreatePathOfLink(ci, link);
				}


				// Link paths are drawn with both stroke and fill in black, so the two arrowhead
				// strokes show as solid lines.
				SvgPolygon svgPolygon = new SvgPolygon(path);
				svgPolygon.StrokeWidth = 1;
				svgPolygon.StrokeColor = Color.Black;
				svgPolygon.FillColor = Color.Black;
				svgPolygon.LineCap = SvgLineCaps.Round;
				svgPolygon.LineJoin = SvgLineJoins.Miter;
				svgObjects.Add(svgPolygon);
				// The handlers colour the link red and thicker on hover; the functions come from
				// CreateScriptCode.
				svgPolygon.OnMouseOver = "plantLink_OnMouseOver(evt)";
				svgPolygon.OnMouseOut = "plantLink_OnMouseOut(evt)";
			}

			// Messpunkt-Links einfügen
			foreach (var item in meteringPointLinks)
			{
				// Added after the links, so the metering point circles and labels are drawn on top
				// of them.
				svgObjects.Add(item);
			}

			// Example with maxCol 2 and translate 0: 60 + 3*100 + 2*50 = 460.
			double width = translateX + 60 + ((maxCol + 1) * ColWidth) + (maxCol * ColMargin);
			// Example with maxRow 1 and translate 0: 100 + 2*100 + 2*40 = 380.
			double height = translateY + 100 + ((maxRow + 1) * RowHeight) + ((maxRow + 1) * RowMargin);

			StringBuilder svgCode = new StringBuilder();

			// The root group's id and its dragx/dragy attributes are read and written by the drag
			// and zoom scripts.
			svgCode.AppendFormat("<g id='root' cursor='move' dragx='0' dragy='0' transform=\"translate({0},{1}) scale({2})\">",
				translateX.ToString("F2", ci),
				translateY.ToString("F2", ci),
				scaleFactor.ToString("F2", ci));

			// White background covering the whole plan, inside the root group, so it moves and
			// zooms with it.
			svgCode.AppendFormat("<rect x='{0}' y='{1}' width='{2}' height='{3}' stroke='gray' fill='white' />",
				0, 0, width.ToString("F2", ci), height.ToString("F2", ci));

			// Empty label centred at the top; showStatus fills it by id.
			svgCode.AppendFormat(ci, "<text id='infoLabel' x='{0}' y='{1}' text-anchor='middle'></text>",
				width / 2, 30);

			// Grey bands on rows 0, 2, 4 …: each is 140 high and starts at y = 50 + i*140, drawn
			// before the containers so they stay behind them.
			for (int i = 0; i <= maxRow; i += 2)
			{
				SvgRectangle rect = new SvgRectangle(0, MarginTop + (i * (RowHeight + RowMargin)),
					width, RowHeight + RowMargin);
				rect.StrokeOpacity = 0;
				rect.FillOpacity = 0.2;
				rect.FillStyle = SvgFillStyles.Color;
				rect.FillColor = Color.Gray;
				svgCode.Append(rect.ToSvg());
			}

			// The containers, links and overlays are serialized after the bands.
			svgCode.Append(svgObjects.ToSvg());

			svgCode.Append("</g>");

			#region Skalierung
			// These zoom controls sit outside the root group, so they neither move nor zoom. Plus
			// and minus multiply or divide the global scale by 1.2; R resets the scale and the
			// drag offsets.
			svgCode.AppendFormat("<circle cx='15' cy='10' r='6' cursor='pointer' stroke='black' fill='white' onclick='scale*=1.2;setTransform();' />", "");
			svgCode.AppendFormat("<path d='M11,10 l8,0 m-4,-4 l0,8' cursor='pointer' stroke='black' onclick='scale*=1.2;setTransform();' />", "");
			svgCode.AppendFormat("<circle cx='35' cy='10' r='6' cursor='pointer' stroke='black' fill='white' onclick='scale/=1.2;setTransform();' />", "");
			svgCode.AppendFormat("<path d='M31,10 l8,0' cursor='pointer' stroke='black' onclick='scale/=1.2;setTransform();' />", "");
			// All of these strings contain no format items, so AppendFormat with "" writes them
			// unchanged.
			svgCode.AppendFormat("<text x='50' y='16' cursor='pointer' onclick='scale=1.0;var item = SVGDocument.getElementById(\"root\");item.setAttributeNS(null,\"dragx\",0);item.setAttributeNS(null,\"dragy\",0);setTransform();'>R</text>", "");
			#endregion

			// Only elements directly in svgObjects are checked for an extended fill; their
			// patterns are collected for the <!--GRAFIK_DEFS--> marker.
			StringBuilder grafikDefsXml = new StringBuilder();
			foreach (SvgElement se in svgObjects)
			{
				if (se.FillStyle == SvgFillStyles.Extended)
				{
					grafikDefsXml.Append(se.ExtendedFillPattern);
				}
			}
			// Emptied once both the markup and the definitions have been taken from it.
			svgObjects.Clear();

			var size = SizeF.Empty;
			RectangleF viewBox = new RectangleF(0, 0, (float)width, (float)height);
			// The overlay list is needed again here, because the start script hides its label
			// elements by id.
			var functionCode = CreateScriptCode(meteringPointLinks);
			// hideMeteringPointPanels(evt) is the start call; it also sets SVGDocument and
			// registers the drag handlers.
			StringBuilder sb = CreateCode(svgCode, "hideMeteringPointPanels(evt);", size, viewBox, functionCode);
			// Done on the finished document; if the template has no such marker, Replace changes
			// nothing.
			sb.Replace("<!--GRAFIK_DEFS-->", grafikDefsXml.ToString());

			return sb;
		}

		/// <summary>
		/// Routes a link with horizontal and vertical segments. It first drops 50 + 2*Delta below
		/// the source (Delta 4 gives 58, Delta 3 gives 56), so links from one plant run at
		/// different heights. Links to other rows go through the column gap and along a row line at
		/// Target.Row*140, then down to the target and end in a two-stroke arrowhead.
		/// </summary>
		private static string CreatePathOfLink(CultureInfo ci, PlantLink link)
		{
			string path = "";
			// Target to the left: the detour runs through the gap left of the source column, at x
			// = Col*150. Column 2 gives x 300, between column 1's box end (280) and column 2's
			// start (330).
			if (link.Source.Point.X > link.Target.Point.X)
			{
				// Same row: across at the drop level to the target x, then up to just below the
				// target point.
				if (link.Target.Row == link.Source.Row)
				{
					path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
					path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
					path += string.Format(ci, " H{0}", link.Target.Point.X);
					path += string.Format(ci, " V{0}", link.Target.Point.Y + 1);
					path += " l-2,5 m4,0 l-2,-5";
				}
				else if (link.Target.Row > link.Source.Row)
				{
					// Next row down: a target in the same column is reached by a single vertical
					// line; otherwise the path drops, goes across and then down.
					if (link.Target.Row - link.Source.Row == 1)
					{
						path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
						// Within the same column the path goes straight down.
						if (link.Target.Col != link.Source.Col)
						{
							path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
							path += string.Format(ci, " H{0}", link.Target.Point.X);
						}
						path += string.Format(ci, " V{0}", link.Target.Point.Y - 1);
						path += " l-2,-5 m4,0 l-2,5";
					}
					else
					{
						// Two or more rows down: around the boxes in between through the column
						// gap, then along y = Target.Row*140, 50 above the target row's top (50 +
						// 140*Row).
						path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
						path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
						// Left-side gap; see the example above.
						path += string.Format(ci, " H{0}", link.Source.Col * (ColWidth + ColMargin));
						// Target row 3 gives y = 420, and the target row starts at 470.
						path += string.Format(ci, " V{0}", link.Target.Row * (RowHeight + RowMargin));
						path += string.Format(ci, " H{0}", link.Target.Point.X);
						path += string.Format(ci, " V{0}", link.Target.Point.Y - 1);
						path += " l-2,-5 m4,0 l-2,5";
					}
				}
				else
				{
					// Target in a higher row: same detour, with the arrowhead turned as for
					// same-row links.
					path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
					path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
					path += string.Format(ci, " H{0}", link.Source.Col * (ColWidth + ColMargin));
					path += string.Format(ci, " V{0}", link.Target.Row * (RowHeight + RowMargin));
					path += string.Format(ci, " H{0}", link.Target.Point.X);
					path += string.Format(ci, " V{0}", link.Target.Point.Y - 1);
					path += " l-2,5 m4,0 l-2,-5";
				}
			}
			else if (link.Source.Point.X <= link.Target.Point.X)
			{
				// Target at the same x or to the right: the same cases, but the detour uses the
				// gap right of the source column.
				if (link.Target.Row == link.Source.Row)
				{
					path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
					path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
					path += string.Format(ci, " H{0}", link.Target.Point.X);
					path += string.Format(ci, " V{0}", link.Target.Point.Y + 1);
					path += " l-2,5 m4,0 l-2,-5";
				}
				else if (link.Target.Row > link.Source.Row)
				{
					if (link.Target.Row - link.Source.Row == 1)
					{
						path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
						path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
						path += string.Format(ci, " H{0}", link.Target.Point.X);
						path += string.Format(ci, " V{0}", link.Target.Point.Y - 1);
						path += " l-2,-5 m4,0 l-2,5";
					}
					else
					{
						path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
						path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
						// (Col + 1)*150: column 1 gives 300, between column 1's end (280) and
						// column 2's start (330).
						path += string.Format(ci, " H{0}", (link.Source.Col + 1) * (ColWidth + ColMargin));
						path += string.Format(ci, " V{0}", link.Target.Row * (RowHeight + RowMargin));
						path += string.Format(ci, " H{0}", link.Target.Point.X);
						path += string.Format(ci, " V{0}", link.Target.Point.Y - 1);
						path += " l-2,-5 m4,0 l-2,5";
					}
				}
				else
				{
					path = String.Format(ci, "M{0},{1}", link.Source.Point.X, link.Source.Point.Y);
					path += string.Format(ci, " V{0}", link.Source.Point.Y + 50 + (link.Delta * 2));
					path += string.Format(ci, " H{0}", (link.Source.Col + 1) * (ColWidth + ColMargin));
					path += string.Format(ci, " V{0}", link.Target.Row * (RowHeight + RowMargin));
					path += string.Format(ci, " H{0}", link.Target.Point.X);
					path += string.Format(ci, " V{0}", link.Target.Point.Y - 1);
					path += " l-2,5 m4,0 l-2,-5";
				}
			}
			return path;
		}

		/// <summary>
		/// Erstellt das Skript des Schaltplans
		/// </summary>
		/// <returns>ein StringBuilder-Objekt mit dem Quellcode des Skripts</returns>
		private static StringBuilder CreateScriptCode(List<SvgElement> meteringPointLinks)
		{
			// The generated script keeps SVGDocument, the scale and the drag state in globals.
			// SVGDocument stays null until hideMeteringPointPanels runs as the document's start
			// call, and the other functions need it.
			StringBuilder functionCode = new StringBuilder();

			functionCode.AppendLine(@"  <script type=""text/ecmascript"">");
			functionCode.AppendLine(@"    var SVGDocument = null;");
			functionCode.AppendLine(@"    var SVGRoot = null;");
			functionCode.AppendLine(@"    var scale = 1.0;");
			functionCode.AppendLine(@"");
			// Rebuilds the root transform from the dragx/dragy attributes and the global scale.
			functionCode.AppendLine(@"    function setTransform(evt)");
			functionCode.AppendLine(@"    {");
			functionCode.AppendLine(@"      var item = SVGDocument.getElementById('root');");
			functionCode.AppendLine(@"      var x = parseInt(item.getAttribute('dragx'));");
			functionCode.AppendLine(@"      var y = parseInt(item.getAttribute('dragy'));");
			functionCode.AppendLine(@"      var transform=""translate(""+x+"",""+y+"") scale(""+scale+"")"";");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'transform', transform);");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"    var bMouseDragging = false;");
			functionCode.AppendLine(@"    var nMouseOffsetX = 0;");
			functionCode.AppendLine(@"    var nMouseOffsetY = 0;");
			functionCode.AppendLine(@"    ");
			// Stores the pointer's offset from the current drag position in root coordinates,
			// using the inverse screen transform.
			functionCode.AppendLine(@"    function mouseDown(evt) { ");
			functionCode.AppendLine(@"        bMouseDragging = true;");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"        var root = SVGDocument.getElementById('root');");
			functionCode.AppendLine(@"        //alert(root);");
			functionCode.AppendLine(@"        if(root) {");
			functionCode.AppendLine(@"            var p = SVGDocument.documentElement.createSVGPoint();");
			functionCode.AppendLine(@"            p.x = evt.clientX;");
			functionCode.AppendLine(@"            p.y = evt.clientY;");
			functionCode.AppendLine(@"        ");
			functionCode.AppendLine(@"            var m = root.getScreenCTM();");
			functionCode.AppendLine(@"            p = p.matrixTransform(m.inverse());");
			functionCode.AppendLine(@"            nMouseOffsetX = p.x - parseInt(root.getAttribute('dragx'));");
			functionCode.AppendLine(@"            nMouseOffsetY = p.y - parseInt(root.getAttribute('dragy'));");
			functionCode.AppendLine(@"        }");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"    function mouseUp(evt) { ");
			functionCode.AppendLine(@"        if(bMouseDragging) {");
			functionCode.AppendLine(@"         setTransform();");
			functionCode.AppendLine(@"        }");
			functionCode.AppendLine(@"        bMouseDragging = false;");
			functionCode.AppendLine(@"    }");
			// While dragging, only dragx/dragy are updated; the visible transform changes in
			// mouseUp through setTransform.
			functionCode.AppendLine(@"    function mouseMove(evt) { ");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"        var p = SVGDocument.documentElement.createSVGPoint();");
			functionCode.AppendLine(@"        p.x = evt.clientX;");
			functionCode.AppendLine(@"        p.y = evt.clientY;");
			functionCode.AppendLine(@"        var bClient = true;");
			functionCode.AppendLine(@"        ");
			functionCode.AppendLine(@"        if(bMouseDragging) {");
			functionCode.AppendLine(@"            var root = SVGDocument.getElementById('root');");
			functionCode.AppendLine(@"            if(root) {");
			functionCode.AppendLine(@"        ");
			functionCode.AppendLine(@"                var m = root.getScreenCTM();");
			functionCode.AppendLine(@"                p = p.matrixTransform(m.inverse());");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"                p.x=p.x - nMouseOffsetX;");
			functionCode.AppendLine(@"                p.y=p.y - nMouseOffsetY;");
			functionCode.AppendLine(@"                root.setAttributeNS(null,'dragx', p.x);");
			functionCode.AppendLine(@"                root.setAttributeNS(null,'dragy', p.y);");
			functionCode.AppendLine(@"                bClient = false;");
			functionCode.AppendLine(@"            }");
			functionCode.AppendLine(@"        }");
			functionCode.AppendLine(@"        ");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			// Registers the three drag handlers on the root group; called from
			// hideMeteringPointPanels.
			functionCode.AppendLine(@"    function init() {");
			functionCode.AppendLine(@"      var root = SVGDocument.getElementById('root');");
			functionCode.AppendLine(@"      if(root) {");
			functionCode.AppendLine(@"        root.addEventListener('mousedown', mouseDown, false);");
			functionCode.AppendLine(@"        root.addEventListener('mouseup', mouseUp, false);");
			functionCode.AppendLine(@"        root.addEventListener('mousemove', mouseMove, false);");
			functionCode.AppendLine(@"      }");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"    // Hover-Effekt für Links");
			functionCode.AppendLine(@"    function plantLink_OnMouseOver(evt)");
			functionCode.AppendLine(@"    {");
			functionCode.AppendLine(@"      var item = evt.target;");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke', '#ff0000');");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke-width', '1.5');");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"    // Hover-Effekt für Links");
			functionCode.AppendLine(@"    function plantLink_OnMouseOut(evt)");
			functionCode.AppendLine(@"    {");
			functionCode.AppendLine(@"      var item = evt.target;");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke', '#000000');");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke-width', '1.0');");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"    // Hover-Effekt für Verteilungen (Sammelschienen)");
			functionCode.AppendLine(@"    function plantLine_OnMouseOver(evt)");
			functionCode.AppendLine(@"    {");
			functionCode.AppendLine(@"      var item = evt.target;");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke', '#ff0000');");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke-width', '2');");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"    // Hover-Effekt für Verteilungen (Sammelschienen)");
			functionCode.AppendLine(@"    function plantLine_OnMouseOut(evt)");
			functionCode.AppendLine(@"    {");
			functionCode.AppendLine(@"      var item = evt.target;");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke', '#000000');");
			functionCode.AppendLine(@"      item.setAttributeNS(null, 'stroke-width', '1.5');");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"    // zeigt den Text im InfoLabel an");
			functionCode.AppendLine(@"    function showStatus(evt,targetid,text) {");
			functionCode.AppendLine(@"      var status = SVGDocument.getElementById(targetid);");
			functionCode.AppendLine(@"      ");
			functionCode.AppendLine(@"      if (status != null)");
			functionCode.AppendLine(@"      {");
			functionCode.AppendLine(@"        try");
			functionCode.AppendLine(@"        {");
			functionCode.AppendLine(@"          // Meldung anzeigen...");
			functionCode.AppendLine(@"          if (status.childNodes.length == 0)");
			functionCode.AppendLine(@"          {");
			functionCode.AppendLine(@"            // ... falls Textknoten noch nicht existiert diesen erzeugen");
			functionCode.AppendLine(@"            var textNode = SVGDocument.createTextNode(text);");
			functionCode.AppendLine(@"            status.appendChild(textNode);");
			functionCode.AppendLine(@"          }");
			functionCode.AppendLine(@"          else");
			functionCode.AppendLine(@"          {");
			functionCode.AppendLine(@"            // ... andernfalls den Text ändern");
			functionCode.AppendLine(@"            status.childNodes.item(0).data = text;");
			functionCode.AppendLine(@"          }");
			functionCode.AppendLine(@"        }");
			functionCode.AppendLine(@"        catch (ex)");
			functionCode.AppendLine(@"        { }");
			functionCode.AppendLine(@"      }");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"    // zeigt den Text im InfoLabel an");
			functionCode.AppendLine(@"    function showElement(evt,targetid) {");
			functionCode.AppendLine(@"      var target = SVGDocument.getElementById(targetid);");
			functionCode.AppendLine(@"      target.setAttributeNS(null, 'visibility', '');");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"    // zeigt den Text im InfoLabel an");
			functionCode.AppendLine(@"    function hideElement(evt,targetid) {");
			functionCode.AppendLine(@"      var target = SVGDocument.getElementById(targetid);");
			functionCode.AppendLine(@"      target.setAttributeNS(null, 'visibility', 'hidden');");
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			// Start function: takes the document from the load event, registers the handlers, then
			// hides each metering point label box and text.
			functionCode.AppendLine(@"    function hideMeteringPointPanels(evt) {");
			functionCode.AppendLine(@"      SVGDocument = evt.target.ownerDocument;");
			functionCode.AppendLine(@"      SVGRoot = SVGDocument.documentElement;");
			functionCode.AppendLine(@"      init();");
			// Only the rectangles and texts are hidden; the circles stay visible because they
			// carry the hover handlers.
			foreach (SvgElement el in meteringPointLinks)
			{
				if ((el is SvgText) || (el is SvgRectangle))
				{
					// JavaScript allows "var target" to be declared again, so one pair of lines
					// per element works.
					functionCode.AppendFormat(@"      var target = SVGDocument.getElementById('{0}');", el.Id);
					functionCode.AppendFormat(@"      target.setAttributeNS(null, 'visibility', 'hidden');", "");
					functionCode.AppendLine(@"");
				}
			}
			functionCode.AppendLine(@"    }");
			functionCode.AppendLine(@"");
			functionCode.AppendLine(@"  </script>");

			return functionCode;
		}

		/// <summary>
		/// Builds a plant's box once and then follows each linked distribution output to its plant,
		/// so a chain of linked plants is drawn together. The ContainsKey check at the start stops
		/// repeated visits and endless recursion on cyclic links.
		/// </summary>
		private static void AppendPlantSvg(Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> allPlantsOfDistributionPlan, DistributingPlant[] plants, SvgElements elements, Dictionary<Guid, SvgContainer> scContainers, List<PlantLink> links, DistributingPlant plant, IEnumerable<PaintObjectReference> paintObjectReferences, Dictionary<Guid, float> widthOfContainers, List<SvgElement> meteringPointLinks)
		{
			// Plants and folders share scContainers, keyed by Guid.
			if (scContainers.ContainsKey(plant.Guid)) return;
            var container = GetDistributingPlantSvg(allPlantsOfDistributionPlan, plants, plant, allPlantsOfDistributionPlan[plant], links, meteringPointLinks);
			elements.Add(container);

			// Width is taken from the references passed in, which in recursive calls are the
			// calling plant's references.
			var width = CalculateWidth(plant, paintObjectReferences);
			widthOfContainers.Add(plant.Guid, width);

			scContainers.Add(plant.Guid, container);

			// Only outputs with ConnectorType.Distribution and a non-empty LinkedItemGuid are
			// followed.
			var outputs = FindDistributionOutputs(paintObjectReferences.ToArray());
			var outputIndex = 0;
			foreach (var item in outputs)
			{
				DistributingPlant linkedPlant;
				// FindLinkedPlant returns the plant that owns the linked reference, or null if no
				// plant in the plan owns it.
				if (item.LinkedItemGuid.Equals(Guid.Empty) == false)
				{
					linkedPlant = FindLinkedPlant(allPlantsOfDistributionPlan, item.LinkedItemGuid);
					if (linkedPlant != null)
					{
						AppendPlantSvg(allPlantsOfDistributionPlan, plants, elements, scContainers, links,
							linkedPlant, paintObjectReferences, widthOfContainers, meteringPointLinks);
					}
					outputIndex++;
				}
			}
		}

		/// <summary>
		/// Folder boxes are a fixed 100 wide and link to nothing, so there is no recursion here.
		/// </summary>
		private static void AppendFolderSvg(Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> allPlantsOfDistributionPlan, DistributingPlant[] plants, SvgElements elements, Dictionary<Guid, SvgContainer> scContainers, List<PlantLink> links, DistributionPlanFolder folder, Dictionary<Guid, float> widthOfContainers, List<SvgElement> meteringPointLinks)
		{
			if (scContainers.ContainsKey(folder.Guid)) return;

			var container = GetDistributionPlanFolderSvg(allPlantsOfDistributionPlan, plants, folder, links, meteringPointLinks);
			elements.Add(container);

			// Matches the fixed box width in GetDistributionPlanFolderSvg.
			var width = 100f;
			widthOfContainers.Add(folder.Guid, width);

			scContainers.Add(folder.Guid, container);
		}

		/// <summary>
		/// Keeps outputs with ConnectorType.Distribution, in their original order.
		/// </summary>
		private static PaintObjectReference[] FindDistributionOutputs(PaintObjectReference[] items)
		{
			PaintObjectReference[] outputs =
				items.Where((item) =>
					item.Type == PaintObjectType.Output &&
					item.ConnectorType == ConnectorType.Distribution).ToArray();

			return outputs;
		}

		/// <summary>
		/// Finds the reference with this Guid in any plant of the plan, then returns the plant
		/// named by its DistributingPlantGuid; null if either is missing. Each call scans all
		/// references of all plants.
		/// </summary>
		private static DistributingPlant FindLinkedPlant(Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> allPlantsOfDistributionPlan, Guid linkedItemGuid)
		{
			// Existiert ein PaintObjectReference mit dieser ID
			var poRef = allPlantsOfDistributionPlan.Values.SelectMany((x) => x).FirstOrDefault((x) => x.Guid.Equals(linkedItemGuid));
			if (poRef == null) return null;

			// Matches by Guid, not by dictionary key.
			return allPlantsOfDistributionPlan.Keys.FirstOrDefault((x) => x.Guid.Equals(poRef.DistributingPlantGuid));
		}

		/// <summary>
		/// First plant in the array with the given Guid, or null.
		/// </summary>
		private static DistributingPlant FindPlant(DistributingPlant[] plants, Guid guid)
		{
			return plants.FirstOrDefault((item) => item.Guid.Equals(guid));
		}

		#region Plant SVG

		/// <summary>
		/// Builds one plant box in local coordinates: the name rotated on the left, a busbar at y
		/// 40, feeding arrows above it, and unlinked distribution connections as red stubs below
		/// it. Linked distribution connections are not drawn here; they become PlantLink entries
		/// with absolute plan coordinates, and metering point overlays are added to the shared
		/// list, also in plan coordinates.
		/// </summary>
		private static SvgContainer GetDistributingPlantSvg(
					Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> allPlantsOfDistributionPlan,
					DistributingPlant[] localPlants, DistributingPlant plant, IEnumerable<PaintObjectReference> paintObjectReferences,
					List<PlantLink> links, List<SvgElement> meteringPointLinks)
		{
			SvgContainer container = new SvgContainer(0, 0);

			// Feedings are drawn above the busbar in their own spacing.
			PaintObjectReference[] paintObjectFeedings =
				paintObjectReferences.Where((item) =>
					item.ConnectorType == ConnectorType.Feeding ||
					item.ConnectorType == ConnectorType.Feeding_Internal).ToArray();

			// Inputs and outputs share one spacing, so position i below the busbar is the same for
			// stubs and link ends.
			PaintObjectReference[] paintObjectOutputs =
				paintObjectReferences.Where((item) =>
					(item.Type == PaintObjectType.Output || item.Type == PaintObjectType.Input) &&
					item.ConnectorType == ConnectorType.Distribution).ToArray();

            // Gives the busbar length and the spacing of the connections along it.
            var width = CalculateWidth(plant, paintObjectReferences);
			var header = 80f;

			// The name is rotated -90° and starts 6 from the left edge at y 35, so it reads
			// upward.
			SvgText text = new SvgText(0, 0, EscapeXml(plant.Name));
			text.FillColor = Color.Gray;
			text.StrokeColor = Color.Gray;
			text.FontSize = 6;
			text.TranslateX = 6;
			text.TranslateY = (header / 2) - 5;
			text.Rotation = -90;
			text.TextAnchor = SvgTextAnchor.Start;
			if (!String.IsNullOrEmpty(ShowDistributingPlantActionScript))
			{
				int initTabIndex = 0;
				text.OnClick = String.Format(ShowDistributingPlantActionScript,
					plant.Guid, initTabIndex, SvgManager.EscapeXml(plant.Name));
				text.Cursor = SvgCursor.Pointer;
			}
			container.AddSvgElement(text);

			// Sammelschiene
			SvgLine busbar = new SvgLine(0, header / 2, width, header / 2);
			// The busbar and name share one click script, and the busbar also gets the hover
			// highlight.
			busbar.StrokeWidth = 2;
			if (!String.IsNullOrEmpty(ShowDistributingPlantActionScript))
			{
				int initTabIndex = 0;
				busbar.OnClick = String.Format(ShowDistributingPlantActionScript,
					plant.Guid, initTabIndex, SvgManager.EscapeXml(plant.Name));
				busbar.Cursor = SvgCursor.Pointer;
			}
			busbar.OnMouseOver = "plantLine_OnMouseOver(evt)";
			busbar.OnMouseOut = "plantLine_OnMouseOut(evt)";
			busbar.Cursor = SvgCursor.Pointer;
			container.AddSvgElement(busbar);

			// Feedings run from y 10 down to y 39 with an arrowhead on the busbar: magenta for
			// Feeding, green for Feeding_Internal. Only these two types pass the filter above.
			for (int i = 0; i < paintObjectFeedings.Length; i++)
			{
				var poref = paintObjectFeedings[i];

				// Even spacing: width 100 with two feedings gives x 33.3 and 66.7.
				var x = width / (paintObjectFeedings.Length + 1) * (i + 1);
				var x1 = x;
				var y1 = (float)10;
				var y2 = header / 2 - 1;

				SvgLine line = new SvgLine(x, y1, x1, y2);
				line.StrokeWidth = 1;
				line.LineCap = SvgLineCaps.Round;
				line.LineJoin = SvgLineJoins.Miter;

				SvgLine arrow = new SvgLine(x1 - 2, y2 - 5, x1, y2);
				arrow.StrokeWidth = 1;
				arrow.LineCap = SvgLineCaps.Round;
				arrow.LineJoin = SvgLineJoins.Miter;

				SvgLine arrow2 = new SvgLine(x1, y2, x1 + 2, y2 - 5);
				arrow2.StrokeWidth = 1;
				arrow2.LineCap = SvgLineCaps.Round;
				arrow2.LineJoin = SvgLineJoins.Miter;

				// The colour is set before the x and y1 changes below, so the lines keep their
				// local coordinates.
				switch (poref.ConnectorType)
				{
					case ConnectorType.Feeding:
						line.StrokeColor = Color.Magenta;
						arrow.StrokeColor = Color.Magenta;
						arrow2.StrokeColor = Color.Magenta;
						break;
					case ConnectorType.Feeding_Internal:
						line.StrokeColor = Color.Green;
						arrow.StrokeColor = Color.Green;
						arrow2.StrokeColor = Color.Green;
						break;
					default:
						continue;
				}

				// The overlay goes into the shared list rather than into this box, so its anchor
				// is converted to plan coordinates here.
				x += MarginLeft + plant.Column * (ColWidth + ColMargin);
				y1 += MarginTop + plant.Row * (RowHeight + RowMargin);

				if (poref.HasMeteringPoint && poref.MeteringPoint != null)
				{
					// Offset 12 puts the circle at y 22 relative to the box, on the feeding line.
					CreateMeteringPointLink(meteringPointLinks, x, y1, 12, poref);
				}

				container.AddSvgElement(line);
				container.AddSvgElement(arrow);
				container.AddSvgElement(arrow2);
			}

			// Position i is the connection's place among inputs and outputs together.
			for (int i = 0; i < paintObjectOutputs.Length; i++)
			{
				var poref = paintObjectOutputs[i];

				// An unlinked connection is drawn as a red stub from y 41 to 70.
				if (poref.LinkedItemGuid.Equals(Guid.Empty))
				{
					var x = width / (paintObjectOutputs.Length + 1) * (i + 1);
					var x1 = x;
					var y1 = header / 2 + 1;
					var y2 = header - 10;

					SvgLine line = new SvgLine(x, y1, x1, y2);

					SvgLine arrow = new SvgLine(x1 - 2, x, x1, x);

					SvgLine arrow2 = new SvgLine(x1, x, x1 + 2, x);

					// Outputs get the arrowhead at the lower end (pointing out of the busbar),
					// inputs at the upper end next to the busbar.
					switch (poref.Type)
					{
						case PaintObjectType.Output:

							arrow.Y1 = y2 - 5;
							arrow.Y2 = y2;

							arrow2.Y1 = y2;
							arrow2.Y2 = y2 - 5;

							break;


						case PaintObjectType.Input:

							arrow.Y1 = y1 + 5;
							arrow.Y2 = y1;

							arrow2.Y1 = y1;
							arrow2.Y2 = y1 + 5;

							break;
						default:
							continue;
					}

					line.StrokeWidth = 1;
					arrow.StrokeWidth = 1;
					arrow2.StrokeWidth = 1;

					line.StrokeColor = System.Drawing.Color.Red;
					arrow.StrokeColor = System.Drawing.Color.Red;
					arrow2.StrokeColor = System.Drawing.Color.Red;

					line.LineCap = SvgLineCaps.Round;
					arrow.LineCap = SvgLineCaps.Round;
					arrow2.LineCap = SvgLineCaps.Round;

					line.LineJoin = SvgLineJoins.Miter;
					arrow.LineJoin = SvgLineJoins.Miter;
					arrow2.LineJoin = SvgLineJoins.Miter;

					container.AddSvgElement(line);
					container.AddSvgElement(arrow);
					container.AddSvgElement(arrow2);
				}
				else
				{
					// A linked connection only records one end of a PlantLink; the path is drawn
					// later by CreatePlantsSvgXml.
					DistributingPlant sourcePlant = null;
					DistributingPlant targetPlant = null;
					float x = width / (paintObjectOutputs.Length + (float)1) * (i + 1);

					float y = header / 2;

					PlantLink link = null;
					switch (poref.Type)
					{
						// For an output the source plant owns this reference and the target plant
						// owns the linked one.
						case PaintObjectType.Output:

							// Looks up this reference's own Guid to find the plant that owns it,
							// so the lookup also works for plants outside localPlants.
							sourcePlant = FindLinkedPlant(allPlantsOfDistributionPlan, poref.Guid);
							targetPlant = FindLinkedPlant(allPlantsOfDistributionPlan, poref.LinkedItemGuid);
							if (targetPlant != null && sourcePlant != null)
							{

								x += MarginLeft + (sourcePlant.Column * (ColWidth + ColMargin));
								y += MarginTop + (sourcePlant.Row * (RowHeight + RowMargin));

								if (poref.HasMeteringPoint && poref.MeteringPoint != null)
								{
									CreateMeteringPointLink(meteringPointLinks, x, y, 22, poref);
								}

								// A link is found by the source reference's Guid. Whichever plant
								// is processed first creates the link, and the other side's plant
								// fills its own end later.
								link = links.FirstOrDefault((item) => (item.Source.PaintObjectGuid.Equals(poref.Guid)));
								if (link == null)
								{
									// Links are created with both paint object Guids, so the input
									// side's lookup by Target.PaintObjectGuid finds the same
									// object.
									link = new PlantLink(poref.Guid, poref.LinkedItemGuid);

									// Delta comes from the position of the side that creates the
									// link: position 0 gives 4 (drop 58), position 1 gives 3 (drop
									// 56).
									link.Delta = 4 - i;

									links.Add(link);
								}
								link.Source.PlantGuid = sourcePlant.Guid;
								link.Source.PlantName = sourcePlant.Name;
								link.Source.Row = sourcePlant.Row;
								link.Source.Col = sourcePlant.Column;
								// A Point left at its default is PointF.Empty, so a link whose
								// other plant never gets a box is drawn as an external stub.
								link.Source.Point = new PointF(x, y);
							}
							else if (sourcePlant != null || targetPlant != null || (sourcePlant == null && targetPlant == null))
							{
								// Only the source is known here: its end is filled in, and the
								// target end is marked external with Row/Col 255 and an empty
								// point; its name is used for the label when it can be found.
								if (sourcePlant != null)
								{
									x += MarginLeft + (sourcePlant.Column * (ColWidth + ColMargin));
									y += MarginTop + (sourcePlant.Row * (RowHeight + RowMargin));

									if (poref.HasMeteringPoint && poref.MeteringPoint != null)
									{
										CreateMeteringPointLink(meteringPointLinks, x, y, 22, poref);
									}

									link = links.FirstOrDefault((item) => (item.Source.PaintObjectGuid.Equals(poref.Guid)));
									if (link == null)
									{
										link = new PlantLink(poref.Guid, poref.LinkedItemGuid);

										link.Delta = 4 - i;

										links.Add(link);
									}
									link.Source.PlantGuid = sourcePlant.Guid;
									link.Source.PlantName = sourcePlant.Name;
									link.Source.Row = sourcePlant.Row;
									link.Source.Col = sourcePlant.Column;
									link.Source.Point = new PointF(x, y);

									targetPlant = FindLinkedPlant(allPlantsOfDistributionPlan, poref.LinkedItemGuid);

									if (targetPlant != null)
									{
										link.Target.PlantGuid = targetPlant.Guid;
										link.Target.PlantName = targetPlant.Name;
									}
									// 255 is the largest byte value and cannot collide with real
									// grid rows and columns in the examples used here.
									link.Target.Row = 255;
									link.Target.Col = 255;
									link.Target.Point = PointF.Empty;
								}
							}
							break;

						// Mirror of the output case: the source plant owns the linked reference,
						// and the target plant owns this one.
						case PaintObjectType.Input:

							// The Guids are used the other way round from the output case.
							sourcePlant = FindLinkedPlant(allPlantsOfDistributionPlan, poref.LinkedItemGuid);
							targetPlant = FindLinkedPlant(allPlantsOfDistributionPlan, poref.Guid);
							if (targetPlant != null && sourcePlant != null)
							{

								x += MarginLeft + (targetPlant.Column * (ColWidth + ColMargin));
								y += MarginTop + (targetPlant.Row * (RowHeight + RowMargin));

								if (poref.HasMeteringPoint && poref.MeteringPoint != null)
								{
									CreateMeteringPointLink(meteringPointLinks, x, y, 22, poref);
								}

								// Found by Target.PaintObjectGuid, the same Guid the output side
								// stored as the target when it created the link.
								link = links.FirstOrDefault((item) => (item.Target.PaintObjectGuid.Equals(poref.Guid)));
								if (link == null)
								{
									// Source = the linked output, target = this input, the same
									// order the output side uses.
									link = new PlantLink(poref.LinkedItemGuid, poref.Guid);

									link.Delta = 4 - i;

									links.Add(link);
								}
								link.Target.PlantGuid = targetPlant.Guid;
								link.Target.PlantName = targetPlant.Name;
								link.Target.Row = targetPlant.Row;
								link.Target.Col = targetPlant.Column;
								link.Target.Point = new PointF(x, y);

							}
							else if (sourcePlant != null || targetPlant != null)
							{
								// Only the target is known: its end is filled in, and the source
								// end is marked external.
								if (sourcePlant == null)
								{
									x += MarginLeft + (targetPlant.Column * (ColWidth + ColMargin));
									y += MarginTop + (targetPlant.Row * (RowHeight + RowMargin));

									if (poref.HasMeteringPoint && poref.MeteringPoint != null)
									{
										CreateMeteringPointLink(meteringPointLinks, x, y, 22, poref);
									}

									link = links.FirstOrDefault((item) => (item.Target.PaintObjectGuid.Equals(poref.Guid)));
									if (link == null)
									{
										link = new PlantLink(poref.LinkedItemGuid, poref.Guid);

										link.Delta = 4 - i;

										links.Add(link);
									}
									link.Target.PlantName = targetPlant.Name;
									link.Target.PlantGuid = targetPlant.Guid;
									link.Target.Row = targetPlant.Row;
									link.Target.Col = targetPlant.Column;
									link.Target.Point = new PointF(x, y);

									sourcePlant = FindLinkedPlant(allPlantsOfDistributionPlan, poref.LinkedItemGuid);

									if (sourcePlant != null)
									{
										link.Source.PlantGuid = sourcePlant.Guid;
										link.Source.PlantName = sourcePlant.Name;
									}
									// Same 255 external marker as for outputs.
									link.Source.Row = 255;
									link.Source.Col = 255;
									link.Source.Point = PointF.Empty;
								}
							}

							break;
						default:
							continue;
					}
				}
			}

			return container;
		}



		/// <summary>
		/// Builds a folder box in local coordinates: the name centred at y 20, a 96×68 frame at
		/// (2,10) that opens the folder on click, and an underlined clickable line for each plant
		/// directly in the folder.
		/// </summary>
		private static SvgContainer GetDistributionPlanFolderSvg(
					Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> allPlantsOfDistributionPlan,
					DistributingPlant[] localPlants, DistributionPlanFolder folder,
					List<PlantLink> links, List<SvgElement> meteringPointLinks)
		{
			SvgContainer container = new SvgContainer(0, 0);

			var width = 100f;
			var header = 80f;

			SvgText text = new SvgText(0, 0, EscapeXml(folder.Name));
			text.FillColor = Color.Gray;
			text.StrokeColor = Color.Gray;
			text.FontSize = 6;
			// Centred at x 50 of the fixed 100 width.
			text.TranslateX = width / 2;
			text.TranslateY = 20;
			text.TextAnchor = SvgTextAnchor.Middle;
			if (!String.IsNullOrEmpty(ShowDistributionPlanFolderActionScript))
			{
				text.OnClick = String.Format(ShowDistributionPlanFolderActionScript,
						folder.Guid, SvgManager.EscapeXml(folder.Name));
				text.Cursor = SvgCursor.Pointer;
			}
			container.AddSvgElement(text);

			// Unterverteilung
			SvgRectangle rect = new SvgRectangle(2, 10, width - 4, header - 12);
			// Uses the same hover highlight as a plant busbar.
			rect.StrokeWidth = 2;
			if (!String.IsNullOrEmpty(ShowDistributionPlanFolderActionScript))
			{
				rect.OnClick = String.Format(ShowDistributionPlanFolderActionScript,
						folder.Guid, SvgManager.EscapeXml(folder.Name));
				rect.Cursor = SvgCursor.Pointer;
			}
			rect.OnMouseOver = "plantLine_OnMouseOver(evt)";
			rect.OnMouseOut = "plantLine_OnMouseOut(evt)";
			rect.Cursor = SvgCursor.Pointer;
			container.AddSvgElement(rect);

			// Only direct children; plants in subfolders are not listed.
			var plantsOfFolder = allPlantsOfDistributionPlan.Keys.Where((item) => item.ParentFolderGuid.Equals(folder.Guid)).ToArray();

			for (int i = 0; i < plantsOfFolder.Length; i++)
			{
				var item = plantsOfFolder[i];

				text = new SvgText(0, 0, EscapeXml(item.Name));
				text.FillColor = Color.DarkBlue;
				text.StrokeColor = Color.DarkBlue;
				text.FontSize = 6;
				text.TextDecoration = SvgTextDecoration.Underline;
				text.TranslateX = width / 2;
				// Lines are 8 apart starting at y 32, so about five names fit before the 78 frame
				// bottom.
				text.TranslateY = 24 + ((i + 1) * 8);
				text.TextAnchor = SvgTextAnchor.Middle;
				if (!String.IsNullOrEmpty(ShowDistributingPlantActionScript))
				{
					int initTabIndex = 0;
					text.OnClick = String.Format(ShowDistributingPlantActionScript,
						item.Guid, initTabIndex, SvgManager.EscapeXml(item.Name));
					text.Cursor = SvgCursor.Pointer;
				}
				container.AddSvgElement(text);
			}

			return container;
		}

		#endregion

		#region Cache

		/// <summary>
		/// One connection between two plant boxes, collected while the boxes are built and turned
		/// into a path by CreatePlantsSvgXml.
		/// </summary>
		private class PlantLink
		{
			public PlantLink()
			{
				this.Source = new LinkInfo();
				this.Target = new LinkInfo();
			}

			public PlantLink(Guid sourceGuid, Guid targetGuid)
				: this()
			{
				this.Source.PaintObjectGuid = sourceGuid;
				this.Target.PaintObjectGuid = targetGuid;
			}

			/// <summary>
			/// Extra drop per link; CreatePathOfLink adds twice this value to the 50 drop below the
			/// source.
			/// </summary>
			public int Delta { get; set; }

			public LinkInfo Source { get; set; }

			public LinkInfo Target { get; set; }

			public override string ToString()
			{
				return string.Format("{0} [{1}/{2}] => {3} [{4}/{5}]", Source.PlantName, Source.Row, Source.Col, Target.PlantName, Target.Row, Target.Col);
			}

			/// <summary>
			/// One end of a link: the paint object Guid, the owning plant, its grid cell and its
			/// absolute point, or an empty point for an end outside the drawn boxes.
			/// </summary>
			public class LinkInfo
			{
				/// <summary>
				/// Row and Col are bytes, so grid positions above 255 cannot be stored, and 255
				/// marks an external end.
				/// </summary>
				public byte Col { get; set; }

				public Guid PaintObjectGuid { get; set; }

				public Guid PlantGuid { get; set; }

				public string PlantName { get; set; }

				public PointF Point { get; set; }

				public byte Row { get; set; }
			}
		}


		/// <summary>
		/// Upsert: does nothing while the cache was never set, and otherwise replaces an entry with
		/// the same Guid.
		/// </summary>
		public static void AddPaintObjectToCache(PaintObject paintObject)
		{
			if (paintObjectsCache == null) return;

			// Removed first because Dictionary.Add throws on an existing key.
			if (paintObjectsCache.ContainsKey(paintObject.Guid))
			{
				RemovePaintObjectFromCache(paintObject.Guid);
			}
			paintObjectsCache.Add(paintObject.Guid, paintObject);
		}

		/// <summary>
		/// Unknown Guids and an unset cache are ignored.
		/// </summary>
		public static void RemovePaintObjectFromCache(Guid guid)
		{
			if (paintObjectsCache == null) return;

			if (paintObjectsCache.ContainsKey(guid))
			{
				paintObjectsCache.Remove(guid);
			}
		}

		/// <summary>
		/// Same upsert as AddPaintObjectToCache, for defaults; ReplaceText then sees the new
		/// values.
		/// </summary>
		public static void AddDefaultToCache(Default def)
		{
			if (defaultsCache == null) return;

			if (defaultsCache.ContainsKey(def.Guid))
			{
				RemoveDefaultFromCache(def.Guid);
			}
			defaultsCache.Add(def.Guid, def);
		}

		public static void RemoveDefaultFromCache(Guid guid)
		{
			if (defaultsCache == null) return;

			if (defaultsCache.ContainsKey(guid))
			{
				defaultsCache.Remove(guid);
			}
		}

		#endregion

		#region Symbole

		/// <summary>
		/// Wraps a symbol reference in a group with a fixed id and rewires the elements that eBus
		/// master data sources point at. It then renders the layers through the Symbol overload and
		/// replaces text placeholders in the result.
		/// </summary>
		public static String CreateSvg(SymbolReference sRef, Boolean hideInactiveLayers)
		{
			StringBuilder sb = new StringBuilder("");

			sb.AppendFormat(@"<!-- SymbolReference Name='{0}' -->", EscapeXml(sRef.Name).Replace("--", ""));
			sb.AppendFormat(@"<g id='SymbolReference_{0}'>", sRef.Guid.ToString("N"));

			#region Popup
			// Changes the element objects in the reference's layers; these changes stay on the
			// objects after the call.
			foreach (OnlineDataSource ods in sRef.OnlineDataSources)
			{
				EbusMasterOnlineDataSource osOds = ods as EbusMasterOnlineDataSource;
				if (osOds != null)
				{
					if (osOds.TargetType == Base.ObjectType.SvgElement)
					{
						SvgElement element = sRef.SymbolLayers.FindSvgElement(osOds.TargetID);

						if (element != null)
						{
							// Handlers are cleared for every targeted element, so one without '@'
							// in its ItemID ends up with no handlers and the default cursor.
							element.OnClick = "";
							element.OnMouseOver = "";
							element.OnMouseOut = "";
							element.Cursor = SvgCursor.Default;

							// An ItemID of the form "view@rest" links the element to a default
							// view and a tooltip.
							if (osOds.ItemID.Contains('@'))
							{
								// The part before the first '@': "view1@x@y" gives "view1".
								string defaultViewId = osOds.ItemID.Substring(0, osOds.ItemID.IndexOf('@'));

								if (!String.IsNullOrEmpty(ShowDefaultViewActionScript))
								{
									element.OnClick = String.Format(CultureInfo.InvariantCulture, ShowDefaultViewActionScript,
										osOds.RegistrationGuid, defaultViewId);
								}
								// Same id the paged plant CreateCode gives the tooltip group, plus
								// "..ToolTip".
								string id = string.Format("ID{0}..{1}", sRef.Guid.ToString("N"), element.Guid.ToString("N"));
								element.OnMouseOver = string.Format("showToolTip('{0}..ToolTip');", id);
								element.OnMouseOut = string.Format("hideToolTip('{0}..ToolTip');", id);
								element.Cursor = SvgCursor.Pointer;
							}
						}

					}
				}
			}
			#endregion

			// The cast makes the compiler choose CreateSvg(Symbol, Boolean) instead of calling
			// this overload again.
			sb.Append(CreateSvg(sRef as Symbol, hideInactiveLayers));
			sb.Append("</g>");

			// Run on the finished markup, so placeholders in every layer and switch state are
			// replaced.
			ReplaceText(sRef, sb);

			return sb.ToString();
		}

		/// <summary>
		/// Like the SymbolReference overload above but rendered with potentials and without
		/// changing any handlers.
		/// </summary>
		public static String CreateSvg(SymbolReference sRef, Dictionary<String, Potential> potentials)
		{
			StringBuilder sb = new StringBuilder("");

			sb.AppendFormat(@"<!-- SymbolReference Name='{0}' -->", EscapeXml(sRef.Name).Replace("--", ""));
			sb.AppendFormat(@"<g id='SymbolReference_{0}'>", sRef.Guid.ToString("N"));
			sb.Append(CreateSvg(sRef as Symbol, potentials));
			sb.Append("</g>");


			ReplaceText(sRef, sb);

			return sb.ToString();
		}

		/// <summary>
		/// Replaces [BMK], [MAINTENANCE] and "[DefaultName].[PropertyName]" tokens in the markup.
		/// Defaults are looked up in defaultsCache; a Guid not in the cache is skipped and its
		/// tokens stay.
		/// </summary>
		private static void ReplaceText(SymbolReference sRef, StringBuilder sb)
		{
			// Tokens are only replaced when the matching flag is set; [MAINTENANCE] becomes empty
			// when no maintenance object is attached.
			if (sRef.HasBmk)
			{
				sb.Replace("[BMK]", EscapeXml(sRef.Bmk));
			}
			if (sRef.HasMaintenance)
			{
				if (sRef.Maintenance != null)
				{
					sb.Replace("[MAINTENANCE]", EscapeXml(sRef.Maintenance.Name));
				}
				else
				{
					sb.Replace("[MAINTENANCE]", "");
				}
			}

			// Vorgaben
			foreach (var dr in sRef.DefaultReferences)
			{
				// Vorgabe
				if (defaultsCache.ContainsKey(dr.DefaultGuid))
				{
					// Every property of the default replaces its own token, for example
					// "[Motor].[Power]".
					Default def = defaultsCache[dr.DefaultGuid];

					foreach (var propMap in def.Properties)
					{
						string textValue = "";

						try
						{
							// Only string and NText values are escaped. Numbers are formatted in
							// the current culture with the unit after a space: decimal 12.5,
							// format "0.00", unit "kW" gives "12.50 kW" (decimal comma under a
							// German culture). A data type with no case leaves the token replaced
							// by "".
							switch (propMap.DataType)
							{
								case DataTypes.String:
								case DataTypes.NText:
									textValue = EscapeXml(propMap.DefaultTextValue);
									break;
								case DataTypes.DateTime:
									// Without a format, date and time are the short date and long
									// time joined by a space.
									if (!String.IsNullOrEmpty(propMap.Format))
									{
										textValue = propMap.DefaultDateTimeValue.ToString(propMap.Format);
									}
									else
									{
										textValue = propMap.DefaultDateTimeValue.ToShortDateString() + " " + propMap.DefaultDateTimeValue.ToLongTimeString();
									}
									break;
								case DataTypes.Decimal:
									if (!String.IsNullOrEmpty(propMap.Format))
									{
										// A format string that .NET rejects throws FormatException
										// and the catch below puts "Fehler!" in place.
										textValue = propMap.DefaultDecimalValue.ToString(propMap.Format) + (String.IsNullOrEmpty(propMap.Unit) ? "" : " " + propMap.Unit);
									}
									else
									{
										textValue = propMap.DefaultDecimalValue.ToString() + (String.IsNullOrEmpty(propMap.Unit) ? "" : " " + propMap.Unit);
									}
									break;
								case DataTypes.Bool:
									// Bool prints as True or False.
									textValue = propMap.DefaultBoolValue.ToString();
									break;
								case DataTypes.Double:
									if (!String.IsNullOrEmpty(propMap.Format))
									{
										textValue = propMap.DefaultDoubleValue.ToString(propMap.Format) + (String.IsNullOrEmpty(propMap.Unit) ? "" : " " + propMap.Unit);
									}
									else
									{
										textValue = propMap.DefaultDoubleValue.ToString() + (String.IsNullOrEmpty(propMap.Unit) ? "" : " " + propMap.Unit);
									}
									break;
								case DataTypes.Guid:
									// Guid formats are the standard specifiers such as "N" or "D".
									textValue = !String.IsNullOrEmpty(propMap.Format) ? propMap.DefaultGuidValue.ToString(propMap.Format) : propMap.DefaultGuidValue.ToString();
									break;
								case DataTypes.Int:
									if (!String.IsNullOrEmpty(propMap.Format))
									{
										textValue = propMap.DefaultIntValue.ToString(propMap.Format) + (String.IsNullOrEmpty(propMap.Unit) ? "" : " " + propMap.Unit);
									}
									else
									{
										textValue = propMap.DefaultIntValue.ToString() + (String.IsNullOrEmpty(propMap.Unit) ? "" : " " + propMap.Unit);
									}
									break;
							}
						}
						catch
						{
							// Any exception while formatting one property gives this text instead
							// of stopping the whole replacement.
							textValue = "Fehler!";
						}

						// Every occurrence of the token in the markup is replaced.
						sb.Replace(String.Format("[{0}].[{1}]", def.Name, propMap.Name), textValue);

					}
				}
			}
		}

		/// <summary>
		/// Draws a symbol translated to its X/Y: an optional selection frame, layer 0, and then two
		/// layers per switch. Layers 2k+1 and 2k+2 belong to switch k, for the open and closed
		/// state. The active state is visible; the inactive one is written hidden and, unless
		/// hideInactiveLayers is set, faded.
		/// </summary>
		public static String CreateSvg(Symbol symbol, Boolean hideInactiveLayers)
		{
			StringBuilder symXml = new StringBuilder();

			if (!String.IsNullOrEmpty(symbol.Name))
			{
				symXml.AppendFormat(@"<!-- Symbol Name='{0}' -->", EscapeXml(symbol.Name).Replace("--", ""));
			}
			else
			{
				symXml.Append(@"<!-- Symbol -->");
			}
			// Invariant culture keeps '.' as the decimal separator in the translation.
			symXml.AppendFormat(CultureInfo.InvariantCulture, @"<g id=""Symbol_{0}"" transform=""translate({1},{2})"">", symbol.Guid.ToString("N"), symbol.X, symbol.Y);

			#region Markierung

			// Selected symbols get a dotted red frame the size of one symbol cell.
			if (symbol.Selected)
			{
				SvgRectangle r = new SvgRectangle(0, 0, SymbolWidth, SymbolHeight);
				r.StrokeColor = System.Drawing.Color.Red;
				r.StrokeOpacity = 0.6;
				r.StrokePattern = SvgStrokePatterns.Dot;
				r.FillStyle = SvgFillStyles.None;
				symXml.Append(r.ToSvg());
			}

			#endregion

			// Prefix for the element ids inside the layers and the switch group ids.
			string svgId = "ID" + symbol.Guid.ToString("N");

			// Layer 0 is the static part and is drawn whatever the switch state.
			if (symbol.SymbolLayers.Count > 0)
			{
				symXml.Append(symbol.SymbolLayers[0].ToSvg(svgId));
			}

			// Each switch moves this index on by 2, so the first switch uses layers 1 and 2, the
			// second 3 and 4.
			int symbolLayerIndex = 1;

			foreach (Switch sw in symbol.Switches)
			{
				symXml.AppendFormat(@"<!-- Schalter Name='{0}' -->", EscapeXml(sw.Name).Replace("--", ""));
				symXml.AppendFormat(@"<g id=""{0}_Switch_{1}"">", svgId, sw.Guid.ToString("N"), symbol.X, symbol.Y);
				if (symbol.SymbolLayers.Count > symbolLayerIndex)
				{
					SymbolLayer activeLayer = null;
					SymbolLayer inactiveLayer = null;

					// Für AUS-Schaltzustand
					if (sw.IsOpen())
					{
						// Open switch: the first layer of the pair is active; closed: the second.
						activeLayer = symbol.SymbolLayers[symbolLayerIndex + 0];
						inactiveLayer = symbol.SymbolLayers[symbolLayerIndex + 1];
					}
					// Für EIN-Schaltzustand
					else
					{
						activeLayer = symbol.SymbolLayers[symbolLayerIndex + 1];
						inactiveLayer = symbol.SymbolLayers[symbolLayerIndex + 0];
					}
					symXml.AppendFormat(@"<!-- Schalter Name='{0}', SymbolLayer '{1}' (aktiv) -->", EscapeXml(sw.Name).Replace("--", ""), sw.IsOpen() ? "AUS" : "EIN");
					// Group ids end in _ON or _OFF after the state they show, so the active and
					// hidden groups of one switch can be told apart.
					symXml.AppendFormat(@"<g id=""{0}_Switch_{1}_{2}"" visibility='visible'>", svgId, sw.Guid.ToString("N"), sw.IsOpen() ? "OFF" : "ON");
					symXml.Append(activeLayer.ToSvg(svgId));
					symXml.Append(@"</g>");

					// The inactive layer's element objects belong to the symbol, so their
					// opacities are saved in element order and restored below after serialization.
					var swStrokeOpacities = new List<double>();
					var swFillOpacities = new List<double>();

					if (!hideInactiveLayers)
					{
						foreach (var se in inactiveLayer.SvgElements)
						{
							swStrokeOpacities.Add(se.StrokeOpacity);
							swFillOpacities.Add(se.FillOpacity);
							se.StrokeOpacity = 0.1;
							se.FillOpacity = 0.1;
						}
					}

					symXml.AppendFormat(@"<!-- Schalter Name='{0}', SymbolLayer '{1}' (inaktiv) -->", EscapeXml(sw.Name).Replace("--", ""), sw.IsOpen() ? "EIN" : "AUS");
					// The inactive state is written hidden so it can be shown without rebuilding
					// the markup.
					symXml.AppendFormat(@"<g id=""{0}_Switch_{1}_{2}"" visibility='hidden'>", svgId, sw.Guid.ToString("N"), sw.IsOpen() ? "ON" : "OFF");
					symXml.Append(inactiveLayer.ToSvg(svgId));
					symXml.Append(@"</g>");

					// Deckkraft zurücksetzen, damit ein Neuzeichnen vom Symbol ohne Neuladen möglich ist
					if (!hideInactiveLayers)
					{
						// Index j restores the values saved for the same element, because both
						// loops go through SvgElements in the same order.
						for (var j = 0; j < inactiveLayer.SvgElements.Count; j++)
						{
							inactiveLayer.SvgElements[j].StrokeOpacity = swStrokeOpacities[j];
							inactiveLayer.SvgElements[j].FillOpacity = swFillOpacities[j];
						}
					}
				}
				symXml.Append(@"</g>");
				// Moves on to the next switch's layer pair even when the layers for this switch
				// were missing.
				symbolLayerIndex += 2;
			}

			symXml.Append(@"</g>");
			return symXml.ToString();
		}

		/// <summary>
		/// Draws layer 0 and the layers for the current switch states, coloured by the potentials
		/// map; inactive states are not written. Ids use the "id_" prefix, not "ID".
		/// </summary>
		public static String CreateSvg(Symbol symbol, Dictionary<String, Potential> potentials)
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat(@"<!-- Symbol Name='{0}' -->", EscapeXml(symbol.Name).Replace("--", ""));
			sb.AppendFormat(@"<g id=""Symbol_{0}"">", symbol.Guid.ToString("N"));
			sb.AppendFormat(CultureInfo.InvariantCulture, "<g transform=\"translate({0},{1})\">", symbol.X, symbol.Y);

			// Different prefix from the Boolean overload, so ids from the two kinds of drawing
			// differ.
			string svgId = "id_" + symbol.Guid.ToString("N");

			if (symbol.SymbolLayers.Count > 0)
			{
				sb.Append(symbol.SymbolLayers[0].ToSvg(svgId, potentials, symbol));
			}

			int symbolLayerIndex = 1;

			// Same two-layers-per-switch rule as the Boolean overload.
			foreach (Switch sw in symbol.Switches)
			{
				// IsOpen and IsClosed are checked separately; each true one adds its layer.
				if (sw.IsOpen())
				{
					sb.Append(symbol.SymbolLayers[symbolLayerIndex].ToSvg(svgId, potentials, symbol));
				}

				if (sw.IsClosed())
				{
					sb.Append(symbol.SymbolLayers[symbolLayerIndex + 1].ToSvg(svgId, potentials, symbol));
				}
				symbolLayerIndex += 2;
			}

			sb.Append("</g>");
			sb.Append(@"</g>");
			return sb.ToString();

		}

		#endregion

		#region Zeichenobjekt

		/// <summary>
		/// Draws a paint object in a group translated to (x, y), optionally with dotted cell frames
		/// for eight rows and the letters A to H, then the field number, symbols B to G and the
		/// remark text.
		/// </summary>
		public static String CreateSvg(PaintObject paintObject, Boolean drawSymbolBorders, Boolean drawSymbolPositionLetters, Boolean hideInactiveLayers, double x, double y)
		{
			StringBuilder sb = new StringBuilder();

			if (!string.IsNullOrEmpty(paintObject.Name))
			{
				sb.AppendFormat(@"<!-- PaintObject Name='{0}' -->", EscapeXml(paintObject.Name).Replace("--", ""));
			}
			else
			{
				sb.Append(@"<!-- PaintObject -->");
			}
			sb.AppendFormat(@"<g id=""PaintObject_{0}"">", paintObject.Guid.ToString("N"));
			sb.AppendFormat(CultureInfo.InvariantCulture, "<g transform=\"translate({0},{1})\">", x, y);
			// r and t are reused: they are moved for each row and serialized again each time.
			if (drawSymbolBorders || drawSymbolPositionLetters)
			{
				SvgRectangle r = new SvgRectangle(0, 0, SymbolWidth, SymbolHeight);
				r.StrokeColor = System.Drawing.Color.LightGray;
				r.StrokeOpacity = 0.5;
				r.StrokePattern = SvgStrokePatterns.Dot;
				r.FillStyle = SvgFillStyles.None;
				SvgText t = new SvgText(0, 0, "");
				t.FontSize = 10;
				t.FillColor = Color.Black;
				t.StrokeColor = Color.Black;
				// Eight rows, A (row 0) to H (row 7). With height 60, row B's letter is at y 95
				// and its frame at y 61.
				for (int i = 0; i < 8; i++)
				{
					if (drawSymbolPositionLetters)
					{
						t.PositionY = (i * SymbolHeight) + 35;
						t.Text = char.ConvertFromUtf32(65 + i);
						sb.Append(t.ToSvg());

					}
					if (drawSymbolBorders)
					{
						// Frames start at x 10, the same x AddDefaultSvg gives the symbols.
						r.PositionX = 10;
						r.PositionY = (i * SymbolHeight) + 1;
						sb.Append(r.ToSvg());
					}
				}
			}
			// The symbols are added inside the translated group, so their positions are relative
			// to (x, y).
			AddDefaultSvg(paintObject, sb, hideInactiveLayers);


			sb.Append("</g>");
			sb.Append("</g>");

			return sb.ToString();
		}

		public static String CreateSvg(PaintObject paintObject, double x, double y)
		{
			return CreateSvg(paintObject, false, false, false, x, y);
		}

		/// <summary>
		/// Writes the field number text, then symbols B to G in rows 1 to 6, then the remark text.
		/// Each symbol's X and Y are overwritten (X 10, Y = row*SymbolHeight), so positions stored
		/// on the symbols are replaced.
		/// </summary>
		private static void AddDefaultSvg(PaintObject paintObject, StringBuilder sb, Boolean hideInactiveLayers)
		{
			// SvgTextB and SvgTextI are serialized without null checks.
			AddFieldNumber(paintObject, sb);

			// Symbol slots that are null leave their row empty.
			if (paintObject.SymbolB != null)
			{
				paintObject.SymbolB.X = 10;
				paintObject.SymbolB.Y = SymbolHeight;
				sb.Append(CreateSvg(paintObject.SymbolB, hideInactiveLayers));
			}

			if (paintObject.SymbolC != null)
			{
				paintObject.SymbolC.X = 10;
				paintObject.SymbolC.Y = 2 * SymbolHeight;
				sb.Append(CreateSvg(paintObject.SymbolC, hideInactiveLayers));
			}

			if (paintObject.SymbolD != null)
			{
				paintObject.SymbolD.X = 10;
				paintObject.SymbolD.Y = 3 * SymbolHeight;
				sb.Append(CreateSvg(paintObject.SymbolD, hideInactiveLayers));
			}

			if (paintObject.SymbolE != null)
			{
				paintObject.SymbolE.X = 10;
				paintObject.SymbolE.Y = 4 * SymbolHeight;
				sb.Append(CreateSvg(paintObject.SymbolE, hideInactiveLayers));
			}

			if (paintObject.SymbolF != null)
			{
				paintObject.SymbolF.X = 10;
				paintObject.SymbolF.Y = 5 * SymbolHeight;
				sb.Append(CreateSvg(paintObject.SymbolF, hideInactiveLayers));
			}

			if (paintObject.SymbolG != null)
			{
				paintObject.SymbolG.X = 10;
				paintObject.SymbolG.Y = 6 * SymbolHeight;
				sb.Append(CreateSvg(paintObject.SymbolG, hideInactiveLayers));
			}

			// The remark is written last, after the symbols.
			AddRemark(paintObject, sb);
		}

		private static void AddRemark(PaintObject paintObject, StringBuilder sb)
		{
			sb.Append(paintObject.SvgTextI.ToSvg());
		}

		private static void AddFieldNumber(PaintObject paintObject, StringBuilder sb)
		{
			sb.Append(paintObject.SvgTextB.ToSvg());
		}

		#endregion

		#region Zeichenobjektverweis

		/// <summary>
		/// Wraps a paint object reference: a hidden highlight rectangle, a dropdown icon whose
		/// click script selects this column and updates the parent page's properties panel and
		/// toolbar, and then the paint object drawing plus SymbolI in row 8.
		/// </summary>
		public static String CreateSvg(PaintObjectReference poRef, Boolean drawSymbolBorders, Boolean drawSymbolPositionLetters, Boolean hideInactiveLayers, double x, double y)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(@"<!-- PaintObjectReference Name='{0}' -->", EscapeXml(poRef.Name).Replace("--", ""));
			sb.AppendFormat(@"<g id=""PaintObjectReference_{0}"">", poRef.Guid.ToString("N"));

			// A fixed 118×598 highlight, starting 11 to the right of the column start.
			sb.AppendFormat(CultureInfo.InvariantCulture, @"<rect id=""PaintObjectReference_{0}_Rect"" x=""{1}"" y=""11"" width=""118"" height=""598"" stroke=""#eee"" fill=""#eee"" style=""visibility:hidden;"" />", poRef.Guid.ToString("N"), x + 10 + 1);

			// Moves the shared selection rectangle from CreateSvg(DistributingPlant…) to this
			// column and shows it.
			string onClick = @"var item = svgDoc.getElementById('SelectedPaintObjectReference_Rect');";
			onClick += String.Format(System.Globalization.CultureInfo.InvariantCulture, @"if(item) item.setAttributeNS(null,'x',{0});", x + 10);
			onClick += @"if(item) item.setAttributeNS(null,'style','visibility:visible;');";

			// Dieser Code wird ausgeführt, wenn die Eigenschaften-Leiste nicht eingeklappt ist.
			onClick += @"if(parent.parent.paneSplitter.getState('east')!=='collapsed') try { " + String.Format("parent.showPaintObjectReferenceProperties('{0}','{1}','{1}');", poRef.Guid, EscapeXml(poRef.Name)) + " } catch (e) { alert(e.toString()); }";

			// The remove and edit buttons of the parent page get this reference's Guid and name
			// through jQuery-style data.
			onClick += String.Format("parent.getRemovePaintObjectButton().data('id', '{0}');", poRef.Guid);
			onClick += "parent.setRemovePaintObjectButton(true);";
			onClick += String.Format("parent.getEditPaintObjectButton().data('id', '{0}');", poRef.Guid);
			onClick += String.Format("parent.getEditPaintObjectButton().data('title', '{0}');", EscapeXml(poRef.Name));
			onClick += String.Format("parent.getEditPaintObjectButton().data('tabTitle', '{0}');", EscapeXml(poRef.Name));
			onClick += "parent.setEditPaintObjectButton(true);";

			MeteringPoint mp = null;
			if (poRef.HasMeteringPoint && poRef.MeteringPoint != null)
			{
				mp = poRef.MeteringPoint;
			}

			// Without a metering point, all metering-point buttons are turned off and their
			// tooltips cleared.
			if (mp == null)
			{
				onClick += "try {";
				onClick += " parent.setMeteringPointId('');";
				onClick += " parent.setEditButton(false);";
				onClick += " parent.setEditDataButton(false);";
				onClick += " parent.setSelectViewButton(false);";
				onClick += " parent.setShowDataSourcePropertiesButton(false);";
				onClick += " parent.setEditObisCodesButton(false);";
				onClick += " parent.setRequestValuesButton(false);";
				onClick += " parent.setEditToolTip('');";
				onClick += " parent.setEditDataToolTip('');";
				onClick += " parent.setShowDataSourcePropertiesToolTip('');";
				onClick += " parent.setEditObisCodesToolTip('');";
				onClick += " parent.setRequestValuesButton('');";
				onClick += " parent.setSelectViewToolTip('');";
				onClick += " } catch (e) { alert(e.toString()); }";
			}
			else
			{
				// With a metering point, its Guid and OBIS group A go to the parent page, the
				// buttons are turned on, and the tooltips are filled from resource patterns with
				// the escaped name.
				onClick += "try {";
				onClick += String.Format(" parent.setMeteringPointId('{0}');", poRef.MeteringPoint.Guid);
				onClick += String.Format(" parent.setObisGroupA('{0}');", poRef.MeteringPoint.ObisGroupA);
				onClick += " parent.setEditButton(true);";
				onClick += " parent.setEditDataButton(true);";
				onClick += " parent.setSelectViewButton(true);";
				onClick += " parent.setShowDataSourcePropertiesButton(true);";
				onClick += " parent.setEditObisCodesButton(true);";
				onClick += " parent.setRequestValuesButton(true);";
				onClick += String.Format(" parent.setTitle('{0}');", EscapeXml(poRef.MeteringPoint.Name));
				onClick += String.Format(" parent.setTabTitle('{0}');", EscapeXml(poRef.MeteringPoint.Name));
				onClick += String.Format(" parent.setEditToolTip('{0}');", string.Format(Properties.Resources.EditMeteringPoint_Pattern, EscapeXml(poRef.MeteringPoint.Name)));
				onClick += String.Format(" parent.setEditDataToolTip('{0}');", string.Format(Properties.Resources.ShowDataEditorOfMeteringPoint_Pattern, EscapeXml(poRef.MeteringPoint.Name)));
				onClick += String.Format(" parent.setShowDataSourcePropertiesToolTip('{0}');", string.Format(Properties.Resources.ShowDataSourceProperties_Pattern, EscapeXml(poRef.MeteringPoint.Name)));
				onClick += String.Format(" parent.setEditObisCodesToolTip('{0}');", string.Format(Properties.Resources.EditObisCodes_Pattern, EscapeXml(poRef.MeteringPoint.Name)));
				onClick += String.Format(" parent.setRequestValuesToolTip('{0}');", string.Format(Properties.Resources.RequestValues_Pattern, EscapeXml(poRef.MeteringPoint.Name)));
				onClick += String.Format(" parent.setSelectViewToolTip('{0}');", string.Format(Properties.Resources.SelectAnalysisView_Pattern, EscapeXml(poRef.MeteringPoint.Name)));
				onClick += " } catch (e) { alert(e.toString()); }";
			}

			// ObjektEigenschaften anzeigen
			double iX = x + (SymbolWidth / 2);
			double iY = -8;

			StringBuilder sbPopupImage = new StringBuilder();
			// onClick goes into a double-quoted attribute; the names in it went through EscapeXml,
			// which removes quotes.
			sbPopupImage.AppendFormat(@"<image id=""svgEditImage"" xlink:href=""../../Images/icomoon/svg/triangle-down.svg"" x=""{0}"" y=""{1}"" width=""16"" height=""16"" onclick=""{2}"" cursor=""pointer"" />", iX.ToString("F2", CultureInfo.InvariantCulture), iY.ToString("F2", CultureInfo.InvariantCulture), onClick);
			sb.Append(sbPopupImage);

			// SvgTextI shows the reference name for every connector type except Distribution,
			// which keeps its existing text; the style is cleared in every case.
			switch (poRef.Type)
			{
				case PaintObjectType.Input:
				case PaintObjectType.Output:

					switch (poRef.ConnectorType)
					{
						case ConnectorType.Feeding:
						case ConnectorType.Cage:
						case ConnectorType.Feeding_Internal:
							// Verbraucher oder Einspeisung
							poRef.SvgTextI.Text = poRef.Name;
							poRef.SvgTextI.Style = "";
							break;
						case ConnectorType.Distribution:
							poRef.SvgTextI.Style = "";
							// Verteilung
							break;
						default:
							// Leerfeld
							poRef.SvgTextI.Text = poRef.Name;
							poRef.SvgTextI.Style = "";
							break;
					}
					break;

				// default(PaintObjectType) is the enum's zero value, so this case matches that
				// value.
				case default(PaintObjectType):
					// Leerfeld
					poRef.SvgTextI.Text = poRef.Name;
					poRef.SvgTextI.Style = "";
					break;
			}

			// The cast makes the compiler choose the PaintObject overload, which draws symbols B
			// to G and the texts inside its own translated group.
			sb.Append(CreateSvg(poRef as PaintObject, drawSymbolBorders, drawSymbolPositionLetters, hideInactiveLayers, x, y));

			// SymbolI is added after that group has closed, so its position is absolute: x + 10
			// and row 8 (480 with height 60).
			if (poRef.SymbolI != null)
			{
				poRef.SymbolI.X = x + 10;
				poRef.SymbolI.Y = 8 * SymbolHeight;
				sb.Append(CreateSvg(poRef.SymbolI, hideInactiveLayers));
			}

			sb.Append("</g>");
			return sb.ToString();
		}

		/// <summary>
		/// Concatenates the potential-coloured drawing of each symbol in the collection's order.
		/// </summary>
		public static String CreateSvg(SymbolCollection collection, Dictionary<String, Potential> potentials)
		{
			StringBuilder sb = new StringBuilder();

			foreach (var symbol in collection)
			{
				sb.Append(CreateSvg(symbol, potentials));
			}

			return sb.ToString();
		}

		#endregion

		#region Verteilung

		/// <summary>
		/// Erstellt das SVG-Dokument für die Darstellung des Schaltbildes einer Verteilung
		/// </summary>
		/// <param name="plant">die Verteilung, deren Schaltbild dargestellt werden soll</param>
		/// <param name="paintObjectReferences">eine Liste der PaintObjectReference-Objekte der Verteilung</param>
		/// <param name="hideInactiveLayers">True, wenn inaktive Schaltzustände ausgeblendet werden sollen</param>
		/// <param name="page">Nummer der Seite</param>
		/// <returns>eine Zeichenkette mit dem Quellcode der SVG-Grafik</returns>
		public static String CreateSvg(DistributingPlant plant, IEnumerable<PaintObjectReference> paintObjectReferences, Boolean hideInactiveLayers, int page)
		{
			// Writes one group for the plant with a shared dashed selection rectangle, then the
			// references on the requested page side by side.
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat(@"<!-- DistributingPlant Name='{0}' -->", EscapeXml(plant.Name).Replace("--", ""));
			sb.AppendFormat(@"<g id=""DistributingPlant_{0}"">", plant.Guid.ToString("N"));
			sb.AppendFormat(@"<g transform=""translate({0},{1})"">", 0, 0);

			// Auswahl-Rechteck für PaintObjectReference
			double height = (SymbolHeight * 10) + 20;
			// Selection rectangle one column wide and 10 rows + 20 high (620 with height 60),
			// starting hidden; the reference icons' click scripts move it.
			sb.AppendFormat(@"<rect id=""SelectedPaintObjectReference_Rect"" x=""10"" y=""-10"" width=""{0}"" height=""{1}"" fill=""none"" stroke=""#dc1432"" stroke-width=""2px"" stroke-dasharray=""5, 5"" style=""visibility:hidden;""/>",
				SymbolWidth.ToString("F2", CultureInfo.InvariantCulture), height.ToString("F2", CultureInfo.InvariantCulture));


			// index0 counts all references for the page test; index1 counts only the drawn ones
			// and gives the column.
			var index0 = 0;
			var index1 = 0;
			foreach (var poRef in paintObjectReferences)
			{
				// Same page rule as the paged plant CreateCode, so tooltips and columns refer to
				// the same references.
				if (page == 0 || (index0 >= (page - 1) * PaintObjectsPerPage &&
					index0 < (page * PaintObjectsPerPage)))
				{
					// x starts at 0 on each page: with 10 per page, index 12 on page 2 is drawn at
					// 2*60 = 120.
					double x = index1 * SymbolWidth;
					double y = 0;

					sb.Append(CreateSvg(poRef, false, false, hideInactiveLayers, x, y));

					index1++;
				}
				index0++;
			}
			sb.Append("</g>");
			sb.Append("</g>");

			return sb.ToString();
		}

		#endregion
	}
}
