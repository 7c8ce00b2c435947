/*
 * Turns XML that carries an inline XSD schema into an HTML report and shows it in a modal
 * ReportScreen. ShowReport runs a fixed pipeline. Validate loads the document and creates the
 * namespace manager that every later XPath query needs, so it must run first. AmendCSSAttributes
 * writes the viewer's colour, font, row height, stretch and scroll settings onto the root element,
 * and ParseColumnWidths adds a length attribute to each column, scaled to the page width. Then an
 * embedded XSL stylesheet turns the amended document into HTML in memory. The public properties
 * only set fields that these steps read when ShowReport runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace ReportViewerLib
{
	/// <summary>
	/// Displays a report in an html window using a supplied xml file supplied as a string or as a stream
	/// </summary>
	public partial class ReportViewer
	{
		#region general constants
		private const string C_ERR_NO_TABLES = "No tables defined in scheme or scheme structure is invalid";
		private const string C_ERR_BAD_STRUCTURE = "Invalid xml scheme Structure received";
		private const string C_WRN_PAGE_TOO_HIGH = "RowHeight {0} exceeds maximum page height ( {1} )";
		private const string C_WRN_COL_NO_MAX_LEN = "column {0} in table {1} is missing maxLength definition";
		private const string C_APP_TITLE = "Report viewer";
		private const string C_TRANSLATOR_RESOURCE_NAME = "ReportViewerLib.Translator.xsl";
        #endregion

		#region xml scheme constants
		private const string C_XML_LEN_ATTR = "length";
		private const string C_XML_HEADER_FONT_COLOR_ATTR = "HeaderFontColor";
		private const string C_XML_HEADER_BGCOLOR_ATTR = "HeaderBGColor";
		private const string C_XML_ROW_FONT_COLOR_ATTR = "RowFontColor";
		private const string C_XML_ROW_BGCOLOR_ATTR = "RowBGColor";
		private const string C_XML_FONT_SIZE_ATTR = "FontSize";
		private const string C_XML_NAME_ATTR = "name";
		private const string C_XML_VALUE_ATTR = "value";
		private const string C_XML_OVERFLOW_X_ATTR = "xOverflow";
		private const string C_XML_OVERFLOW_Y_ATTR = "yOverflow";
		private const string C_XML_STRETCH_LAYOUT = "bStretch";
		private const string C_XML_ROW_HEIGHT_ATTR = "rowHeight";

        #endregion

		#region HTML constants
		private const string C_SCROLL_ENABLED = "auto";
		private const string C_SCROLL_DISABLED = "hidden";
		#endregion 

		#region Defaults
		/// <summary>
		/// A column with no maxLength restriction is treated as this many characters wide. The
		/// value 100 is the upper cap for every column and for MaxColumnChars.
		/// </summary>
		private const int C_NON_STRING_FIELD_SIZE = 10;
		private const int C_MAX_COLUMN_SIZE = 100;
		private const int C_DEFAULT_ROW_HEIGHT = 40;
		private const int C_DEFAULT_FONT_SIZE = 10;

        #endregion

		#region public enums
		/// <summary>
		/// None starts at 1, so default(CellScrollBars), which is 0, matches no member;
		/// AmendCSSAttributes then treats it like None and hides both scrollbars.
		/// </summary>
		public enum CellScrollBars
		{
			None = 1,
			Horizontal = 2,
			Vertical = 3,
			Both = 4
		}

		#endregion

		#region public properties

		public bool StretchLayout 
		{ 
			get { return m_bStretchLayout; }
			set { m_bStretchLayout = value; }
		}
		
		public Icon Icon
		{
			set { m_AppIcon = value;}
		}
		
		public Color HeaderColor 
		{ 
			get { return m_HeaderColor;}
			set { m_HeaderColor = value;}
		}

		public Color HeaderFontColor 
		{ 
			get { return m_HeaderFontColor;}
			set { m_HeaderFontColor = value;}
		}

		public Color RowColor 
		{ 
			get { return m_RowColor;}
			set { m_RowColor = value;}
		}

		public Color RowFontColor 
		{ 
			get { return m_RowFontColor; }
			set { m_RowFontColor = value;}
		}

		public int FontSize 
		{ 
			get { return m_FontSize;}
			set { m_FontSize = value;}
		}

		public int MaxColumnChars
		{
			// Only an upper bound is applied: 150 becomes 100, while smaller values, including
			// zero or negatives, are stored unchanged.
			set{ if(value > C_MAX_COLUMN_SIZE)
					value = C_MAX_COLUMN_SIZE;
				m_MaxColumnChars = value;
			}
		}
		public string AppTitle 
		{ 
			set { m_AppTitle = value;}
		}

		public static TraceSwitch TraceSwitch
		{
			get { return m_TraceSwitch; }
			set { m_TraceSwitch = value; }
		}

		/// <summary>
		/// Shared by every viewer and by PrinterInterop; warnings are written only when its level
		/// is Warning or higher.
		/// </summary>
		private static TraceSwitch m_TraceSwitch = new TraceSwitch(C_APP_TITLE, "Report viewing tool");

		public CellScrollBars CellScrollBehaviour
		{
			get { return m_CellScrollBehaviour; }
			set { m_CellScrollBehaviour = value; }
		}

		/// <summary>
		/// height (in pixels) of table row
		/// </summary>
		public int RowHeight 
		{ 
			get {return m_RowHeight; }
			set { 
				// A row taller than the stored page height is still accepted; the mismatch is only
				// traced as a warning.
				if(value > m_PageSize.Height)
					//page size too small for row height
					Trace.WriteLineIf(TraceSwitch.TraceWarning, string.Format(C_WRN_PAGE_TOO_HIGH, value, m_PageSize.Height));
				m_RowHeight = value; }
		}
        #endregion

		#region private members
		private Color m_HeaderColor;
		private Color m_HeaderFontColor;
		private Color m_RowColor;
		private Color m_RowFontColor;
		private bool m_bStretchLayout = false;
		private Icon m_AppIcon = null;
		private int m_FontSize = C_DEFAULT_FONT_SIZE;
		private int m_MaxColumnChars = C_MAX_COLUMN_SIZE;
		private string m_AppTitle = C_APP_TITLE;

		private CellScrollBars m_CellScrollBehaviour = default(CellScrollBars);

		private int m_RowHeight = C_DEFAULT_ROW_HEIGHT;
		/// <summary>
		/// Created by Validate and reused by every later XPath query; it maps the xs prefix to the
		/// XML Schema namespace.
		/// </summary>
		private XmlNamespaceManager m_NamespaceMgr = null;
		/// <summary>
		/// Page size that RowHeight checks against; its width is the total that all columns of each
		/// table are scaled to fill in ParseColumnWidths.
		/// </summary>
		private Size m_PageSize = Size.Empty;
        #endregion

		#region Class constructor
		public ReportViewer()
		{
			Init();
		}
		#endregion

		#region public methods
		/// <summary>
		/// Displays the report defined by the input stream
		/// </summary>
		/// <param name="XmlInputStream"></param>
		public void ShowReport(Stream XmlInputStream)
		{
			//1) validate structure
			XmlDocument xmlData = Validate(XmlInputStream);
			//2) perform internal structure alterations that don't depend on xsl translation
			PreTransformationEdits(xmlData);
			//3) perform xsl transformation
			MemoryStream htmlStream = Transform(xmlData);
			//4) perform html edits
			PostTransformationEdits(htmlStream);
			//5) show
			ShowHtml(htmlStream);
		}

        #endregion

		#region private methods
	
		/// <summary>
		/// derived structure does not include much validation, thus, only part of the mandatory
		/// attributes will be checked
		/// </summary>
		/// <param name="InputStream"></param>
		/// <returns></returns>
		private XmlDocument Validate(Stream InputStream)
		{
			// Every failure, including the no-tables check below, is rethrown as one bad-structure
			// exception with the original as InnerException, so callers must look there for the
			// cause.
			try
			{
				XmlDocument xmlData = new XmlDocument();
				// With no resolver, external DTDs and entities referenced by the input are not
				// fetched while loading.
				xmlData.XmlResolver = null;
				xmlData.Load(InputStream);
				m_NamespaceMgr = new XmlNamespaceManager(xmlData.NameTable);
				m_NamespaceMgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
				// Each table is an xs:element under the choice of the schema's top element, the
				// same shape ParseColumnWidths walks later. An input without that inline schema
				// yields zero matches.
				XmlNodeList ele = xmlData.SelectNodes("/*/xs:schema/xs:element/xs:complexType/xs:choice/xs:element", m_NamespaceMgr); 

				if(ele.Count == 0)
					throw new Exception(C_ERR_NO_TABLES);
				return xmlData;
			}
			catch(Exception generalException)
			{
				throw new Exception(C_ERR_BAD_STRUCTURE, generalException);
			}
		}


		/// <summary>
		/// Performs the manipulations on xml structure to prepare it for 
		/// xsl translation
		/// </summary>
		/// <param name="XmlData"></param>
		private XmlDocument PreTransformationEdits(XmlDocument XmlData)
		{
			//1) add screen format attributes that allow css scrollbars via html
			//2) parse column widths
			AmendCSSAttributes(XmlData);
			ParseColumnWidths(XmlData);
			// Both edits change the document in place; the returned document is the same instance
			// that was passed in.
			return XmlData;
		}

		/// <summary>
		/// This is where the actual xsl transformation takes place
		/// </summary>
		/// <param name="XmlData"></param>
		/// <returns></returns>
		private MemoryStream Transform(XmlDocument XmlData)
		{
			MemoryStream outData = new MemoryStream();
			
			//get the xsl from the resource
			//NOTE: resource is linked as ReportViewerLib.Translator.xsl
			Assembly thisClassAsm = Assembly.GetAssembly(this.GetType());
            // The stylesheet is compiled into the assembly under this exact name. If it is absent,
            // the stream is null and loading the XPathDocument throws.
            Stream xslStream = thisClassAsm.GetManifestResourceStream(C_TRANSLATOR_RESOURCE_NAME);
			//load xsl
			XPathDocument translatorXslDoc = new XPathDocument(xslStream);
			XslTransform translator = new XslTransform();
			translator.Load(translatorXslDoc, null, null);
			// With a null resolver, document() references inside the stylesheet are not resolved;
			// the HTML is written straight into the memory stream.
			translator.Transform(XmlData, null, outData, null);
			
			//rewind data to first read position
			outData.Seek(0, System.IO.SeekOrigin.Begin);
			// Returned positioned at the start, which ReportScreen relies on when it copies the
			// bytes to its temp file.
			return outData;
		}

		/// <summary>
		/// Currently not used and not implemented
		/// </summary>
		/// <param name="HtmlStream"></param>
		private void PostTransformationEdits(Stream HtmlStream)
		{
		}


		/// <summary>
		/// creates and displays a report viewer screen, saves a temp file of the html stream and uses it
		/// 
		/// </summary>
		/// <param name="HtmlStream"></param>
		private void ShowHtml(MemoryStream HtmlStream)
		{
			// ShowDialog blocks until the window closes, and the using block then disposes the
			// form; the HTML stream itself is not disposed here.
			using (ReportScreen reportScreen = new ReportScreen(HtmlStream))
			{
                 // The window keeps its own icon unless one was set through Icon; the title is
                 // always replaced.
                 if(m_AppIcon != null)
				   reportScreen.Icon = m_AppIcon;
				//set customized window title app title
				reportScreen.Text = m_AppTitle;
				reportScreen.ShowDialog();
				
			}
		}

        #region metadata manipulations

		/// <summary>
		/// alters xml transformation attributes to enforce column sizes.
		/// as html renders uniform character per inch, the ratio of column size to total page size is adjusted,
		/// and the length attributes in the xml file are amended
		/// </summary>
		/// <param name="xmlData"></param>
		private void ParseColumnWidths(XmlDocument xmlData) 
		{ 
			//get tables
			int pageWidth = m_PageSize.Width;

			XmlNodeList tables = xmlData.SelectNodes("/*/xs:schema/xs:element/xs:complexType/xs:choice/xs:element", m_NamespaceMgr); 
			// Each table is sized on its own. A column's width is its maxLength, or 10 when it has
			// none, capped at m_MaxColumnChars. All widths are then multiplied by page width /
			// table total, so each table fills the page width.
			foreach(XmlNode table in tables) 
			{ 
				// A table or column without a name attribute makes the indexer return null, and
				// this line throws.
				string tableName = table.Attributes[C_XML_NAME_ATTR].Value; 
				// A table with no columns leaves the total at 0, but the scaling loop then has
				// nothing to update.
				int tablePageWidth = 0; 
				ArrayList colWidthArray = new ArrayList(); 
				XmlNodeList columns = table.SelectNodes("./xs:complexType/xs:sequence/xs:element", m_NamespaceMgr); 
				foreach(XmlNode col in columns) 
				{ 
					string colName =  col.Attributes[C_XML_NAME_ATTR].Value; 
					XmlNode colDef = col.SelectSingleNode("./xs:simpleType/xs:restriction/xs:maxLength", m_NamespaceMgr); 
					int width = 0; 
					if(colDef == null) 
					{ 
						//fallback
						Trace.WriteLineIf(TraceSwitch.TraceWarning, string.Format(C_WRN_COL_NO_MAX_LEN, colName, tableName));
						width = C_NON_STRING_FIELD_SIZE;
					} 
					else 
					{
						// A maxLength value that is not an integer throws FormatException here;
						// this runs outside Validate, so the exception is not wrapped.
						width = Convert.ToInt32(colDef.Attributes[C_XML_VALUE_ATTR].Value); 
					}
					if(width > m_MaxColumnChars) 
						width = m_MaxColumnChars; 
					colWidthArray.Add(width);
					tablePageWidth += width; 
					//add an attribute to the xml file
					XmlAttribute newAttribute = xmlData.CreateAttribute(C_XML_LEN_ATTR); 
					newAttribute.Value = width.ToString();
					col.Attributes.Append(newAttribute);
				} 
				//now compute amended width for columns
				// A table whose widths add up to 0 (MaxColumnChars 0, or maxLength 0 on every column)
				// keeps its zero widths, as dividing by that total gives no number.
				float ratio = tablePageWidth != 0 ? (((float) pageWidth) / tablePageWidth) : 1; 
				//update the xml
				for(int i = 0; i < colWidthArray.Count; i++) 
				{ 
					// Convert.ToInt32 rounds to nearest, with halves going to the even integer, so
					// the scaled widths need not add up exactly to the page width. For example,
					// page width 650 and widths 30, 100 and 10 (total 140) give ratio 4.642857 and
					// widths 139, 464 and 46, which sum to 649.
					int amendedWidth = Convert.ToInt32(ratio * ((int) colWidthArray[i]));
					// columns[i] lines up with colWidthArray[i] because both follow the same node
					// order.
					columns[i].Attributes[C_XML_LEN_ATTR].Value = amendedWidth.ToString();
				} 
			} 
		}

		/// <summary>
		/// sets appearance attributes from class constructs
		/// </summary>
		/// <param name="XmlData"></param>
		private void AmendCSSAttributes(XmlDocument XmlData)
		{
			// All settings go onto the document element, where the stylesheet reads them alongside
			// the schema and data.
			XmlNode root = XmlData.SelectSingleNode("/*", m_NamespaceMgr);
            
			XmlAttribute xOverflowAttribute = XmlData.CreateAttribute(C_XML_OVERFLOW_X_ATTR);//overflow property
			// xOverflow and yOverflow hold CSS overflow values: auto shows a scrollbar only when
			// cell content overflows, and hidden clips it. Horizontal enables only x, Vertical
			// only y, and Both enables both.
			if(m_CellScrollBehaviour == CellScrollBars.Both || m_CellScrollBehaviour == CellScrollBars.Horizontal)
			    xOverflowAttribute.Value = C_SCROLL_ENABLED;
			else
			    xOverflowAttribute.Value = C_SCROLL_DISABLED;  
			root.Attributes.Append(xOverflowAttribute);

			XmlAttribute yOverflowAttribute = XmlData.CreateAttribute(C_XML_OVERFLOW_Y_ATTR);//overflow property
			if(m_CellScrollBehaviour == CellScrollBars.Both || m_CellScrollBehaviour == CellScrollBars.Vertical)
				yOverflowAttribute.Value = C_SCROLL_ENABLED;
			else
				yOverflowAttribute.Value = C_SCROLL_DISABLED;
			root.Attributes.Append(yOverflowAttribute);

			XmlAttribute rowHeightAttribute = XmlData.CreateAttribute(C_XML_ROW_HEIGHT_ATTR);//row height
			rowHeightAttribute.Value = m_RowHeight.ToString();
			root.Attributes.Append(rowHeightAttribute);

			XmlAttribute stretchAttribute = XmlData.CreateAttribute(C_XML_STRETCH_LAYOUT);
			// Stretch is passed as 1 or 0 rather than true or false.
			stretchAttribute.Value = m_bStretchLayout ? "1" : "0";
			root.Attributes.Append(stretchAttribute);

			XmlAttribute headerBgColorAttribute = XmlData.CreateAttribute(C_XML_HEADER_BGCOLOR_ATTR);//header color
			// ColorTranslator.ToHtml writes known colours by name, for example Color.Red as Red,
			// and other colours as #RRGGBB, dropping alpha.
			headerBgColorAttribute.Value = System.Drawing.ColorTranslator.ToHtml(m_HeaderColor);
			root.Attributes.Append(headerBgColorAttribute);

			XmlAttribute headerFontColorAttribute = XmlData.CreateAttribute(C_XML_HEADER_FONT_COLOR_ATTR);//header font color
			headerFontColorAttribute.Value = System.Drawing.ColorTranslator.ToHtml(m_HeaderFontColor);
			root.Attributes.Append(headerFontColorAttribute);

			XmlAttribute rowBgColorAttribute = XmlData.CreateAttribute(C_XML_ROW_BGCOLOR_ATTR);//row color
			rowBgColorAttribute.Value = System.Drawing.ColorTranslator.ToHtml(m_RowColor);
			root.Attributes.Append(rowBgColorAttribute);

			XmlAttribute rowFontColorAttribute = XmlData.CreateAttribute(C_XML_ROW_FONT_COLOR_ATTR);//row font color
			rowFontColorAttribute.Value = System.Drawing.ColorTranslator.ToHtml(m_RowFontColor);
			root.Attributes.Append(rowFontColorAttribute);

			XmlAttribute fontSizeAttribute = XmlData.CreateAttribute(C_XML_FONT_SIZE_ATTR);//fontsize
			fontSizeAttribute.Value = m_FontSize.ToString();
			root.Attributes.Append(fontSizeAttribute);
		}

		#endregion

        #endregion

	}
}
