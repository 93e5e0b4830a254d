using System; 
using System.Text; 
using System.Web.UI; 
using System.Xml.Serialization; 

using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace NorraRa.Sample.CalendarParts
{
	[XmlRoot(Namespace="NorraRa.Sample.CalendarParts")]
	[System.Web.UI.ToolboxData("<{0}:SimpleCalendar runat=server></{0}:SimpleCalendar>")]
	[System.ComponentModel.DefaultProperty("Text")]
	public class SimpleCalendar: Microsoft.SharePoint.WebPartPages.WebPart
	{
		private const string cstrWebPartTitle = "カレンダー Web パーツ";
		private const string cstrWebPartCreate = "Example Author / Example Studio";
		private const string cstrWebPartSite = "http://blog.example-studio.example/";
		private const string cstrWebPartVersion = "0.11 (2006.08.24)";
		private const string cstrCategory = "カスタム Web パーツ設定";
		
		/// <summary>
		/// This is the prefix of the cache key. RenderWebPart appends Qualifier to it, so each
		/// instance on a page gets its own cache entry.
		/// </summary>
		private const string cstrCacheName = "NorraRa.Sample.CalendarParts.SimpleCalendar";

		// HTML begin -----------------------------------------------------------------------
		private const string cstrHtmlFile = "simplecalendar-html.htm";
		// HTML end -------------------------------------------------------------------------
		// スクリプト begin -----------------------------------------------------------------
		private const string cstrJavaScriptEmbeddedFile = "simplecalendar-script-embedded.js";
		
		private const string cstrIncludeStylesheetFormat = @"<link rel=""stylesheet"" href=""{0}""></link>";
		private const string cstrIncludeStylesheetFile = "simplecalendar-stylesheet.css";
		private const string cstrIncludeStylesheetKeyName = "SimpleCalendarIncludeStylesheet";
		private const string cstrIncludeScriptFormat = "<script language=\"{0}\" src=\"{1}\"></script>";
		private const string cstrJavaScriptHolidayLibFile = "sharepoint-factory-holidaylib.js";
		private const string cstrJavaScriptHolidayLibKeyName = "NorraRaHolidayLibScript";
		private const string cstrJavaScriptIncludeFile = "simplecalendar-script-include.js";
		private const string cstrJavaScriptIncludeFileKeyName = "SimpleCalendarIncludeJavaScript";
		// スクリプト end -------------------------------------------------------------------

		private const int cintCacheMinutes = 0;
		/// <summary>
		/// The default of zero turns caching off, so the output is rebuilt on every request until
		/// an editor sets a value.
		/// </summary>
		private int _intCacheMinutes = cintCacheMinutes;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public SimpleCalendar() : base()
		{
			// The handler is attached here so that the include blocks are registered before
			// rendering starts, while the page can still emit registered client script blocks.
			this.PreRender += new EventHandler(this.SimpleCalendarPreRender);
		}
		/// <summary>
		/// Shared storage keeps one value for all users of the page. A value of 5 becomes a
		/// five-minute TimeSpan for the cache expiry.
		/// </summary>
		[System.ComponentModel.DefaultValue(cintCacheMinutes)]
		[System.ComponentModel.Description("Web パーツ表示内容をキャッシュする時間を指定します。")]
		[Microsoft.SharePoint.WebPartPages.WebPartStorageAttribute(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
		[Microsoft.SharePoint.WebPartPages.FriendlyName("キャッシュ時間 (分単位)")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category(cstrCategory)]
		public int CacheMinutes {
			get {
				return _intCacheMinutes;
			}
			set {
				_intCacheMinutes = value;
			}
		}
		public override ToolPart[] GetToolParts() 
		{
			ToolPart[] arrToolParts = new ToolPart[3];
			WebPartToolPart objWebPartToolPart = new WebPartToolPart();
			CustomPropertyToolPart objCustomPropertyToolPart = new CustomPropertyToolPart();
			CopyrightToolPart objCopyrightToolPart = new CopyrightToolPart();
			objCopyrightToolPart.WebPartTitle = SimpleCalendar.cstrWebPartTitle;
			objCopyrightToolPart.WebPartCreated = SimpleCalendar.cstrWebPartCreate;
			objCopyrightToolPart.WebPartSite = SimpleCalendar.cstrWebPartSite;
			objCopyrightToolPart.WebPartVersion = SimpleCalendar.cstrWebPartVersion;
			// This opens the category that holds CacheMinutes, so the setting is visible without
			// expanding it.
			objCustomPropertyToolPart.Expand(SimpleCalendar.cstrCategory);
			arrToolParts[0] = objCustomPropertyToolPart;
			arrToolParts[1] = objWebPartToolPart;
			arrToolParts[2] = objCopyrightToolPart;
			return arrToolParts;
		}
		/// <summary>
		/// Puts the exception message and stack trace in red blocks. Every catch block uses it, so
		/// a failure shows in place of the calendar.
		/// </summary>
		private string makeErrorMessage(Exception objEx) {
			return @"<div style=""color: red; font-weight: bold; padding-bottom: 5px; border-bottom: 1px dotted black;"">" + objEx.Message + @"</div>" + 
				@"<div style=""color: red; margin-top: 5px;"">" + objEx.StackTrace + @"</div>";
		}
		private void SimpleCalendarPreRender(object objSender, EventArgs objArgs) 
		{
			// The three keys are fixed strings shared by all instances. A second calendar on the
			// same page finds them already registered and skips them.
			if(!Page.IsClientScriptBlockRegistered(SimpleCalendar.cstrIncludeStylesheetKeyName)) {
				string strIncludeScript = String.Format(SimpleCalendar.cstrIncludeStylesheetFormat,
					ClassResourcePath  + @"/" + SimpleCalendar.cstrIncludeStylesheetFile);
				Page.RegisterClientScriptBlock(SimpleCalendar.cstrIncludeStylesheetKeyName, strIncludeScript);
			}
			if(!Page.IsClientScriptBlockRegistered(SimpleCalendar.cstrJavaScriptHolidayLibKeyName)) {
				// The language name fills {0} of the script format, and the resource URL
				// (ClassResourcePath, a slash, then the file name) fills {1}.
				string strIncludeScript = String.Format(SimpleCalendar.cstrIncludeScriptFormat, "JavaScript",
					ClassResourcePath  + @"/" + SimpleCalendar.cstrJavaScriptHolidayLibFile);
				Page.RegisterClientScriptBlock(SimpleCalendar.cstrJavaScriptHolidayLibKeyName, strIncludeScript);
			}
			if(!Page.IsClientScriptBlockRegistered(SimpleCalendar.cstrJavaScriptIncludeFileKeyName)) {
				string strIncludeScript = String.Format(SimpleCalendar.cstrIncludeScriptFormat, "JavaScript",
					ClassResourcePath  + @"/" + SimpleCalendar.cstrJavaScriptIncludeFile);
				Page.RegisterClientScriptBlock(SimpleCalendar.cstrJavaScriptIncludeFileKeyName, strIncludeScript);
			}
		}
		private string makeScriptDefinition() {
			StringBuilder objSb = new StringBuilder();
			return objSb.ToString();
		}
		private void displayData(StringBuilder objSb) {
			try {
				SPWeb objWeb = SPControl.GetContextWeb(Context);
				// ClassResourcePath is a URL. Removing the current web's URL from it leaves a
				// relative path, which MapPath turns into a physical folder on the server.
				string path = Page.MapPath(ClassResourcePath.Replace(objWeb.Url, ""));
				WebPartResource objWebPartResourceOfHtml = new WebPartResource(path + @"\"+ SimpleCalendar.cstrHtmlFile);
				WebPartResource objWebPartResourceOfScript = new WebPartResource(path + @"\"+ SimpleCalendar.cstrJavaScriptEmbeddedFile);
				// The script is appended before the HTML. Both pass through ReplaceTokens so each
				// instance's markup and script can use instance-specific names.
				objSb.Append(ReplaceTokens(objWebPartResourceOfScript.JavaScriptBlock));
				objSb.Append(ReplaceTokens(objWebPartResourceOfHtml.Text));
			}
			catch(Exception objEx) {
				objSb.Append(makeErrorMessage(objEx));
			}
		}
		/// <summary>
		/// Wraps displayData in a second handler and always returns a builder, even if its content
		/// is only error markup.
		/// </summary>
		private StringBuilder generateData() {
			StringBuilder objSb = new StringBuilder();
			try {
				displayData(objSb);
			}
			catch(Exception objEx) {
				objSb.Append(makeErrorMessage(objEx));
			}
			return objSb;
		}
		protected override void RenderWebPart(HtmlTextWriter output) 
		{
			try {
				// Zero skips the cache completely and rebuilds the output on each request.
				if(CacheMinutes == 0) {
					output.Write(generateData().ToString());
				}
				else {
					// Appending Qualifier separates the entries of different instances. For
					// example, two calendars on one page use different keys.
					string cacheId = SimpleCalendar.cstrCacheName + Qualifier;
					// Reads from personal storage, so the cached output is held per user rather
					// than shared.
					string data = (string)PartCacheRead(Microsoft.SharePoint.WebPartPages.Storage.Personal, cacheId);
					if(data == null) {
						// On a cache miss it generates the output, stores it for CacheMinutes
						// minutes and reads it back before writing.
						PartCacheWrite(Microsoft.SharePoint.WebPartPages.Storage.Personal, cacheId, generateData().ToString(), 
							new TimeSpan(0, CacheMinutes, 0));
						data = (string)PartCacheRead(Microsoft.SharePoint.WebPartPages.Storage.Personal, cacheId);
					}
					output.Write(data);
				}
			}
			catch(Exception objEx) {
				// Catches failures in cache access or output generation and writes the error
				// markup in place of the calendar.
				output.Write(makeErrorMessage(objEx));
			}
		}
	}
}
