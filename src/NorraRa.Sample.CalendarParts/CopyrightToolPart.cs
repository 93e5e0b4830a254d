using System.Web.UI; 
using System.Xml.Serialization; 

namespace NorraRa.Sample
{
	public class CopyrightToolPart: Microsoft.SharePoint.WebPartPages.ToolPart 
	{
		/// <summary>
		/// Each backing field starts as an empty string, so any property left unset renders as an
		/// empty table cell.
		/// </summary>
		private string strWebPartTitle = "";
		private string strWebPartCreated = "";
		private string strWebPartSite = "";
		private string strWebPartVersion = "";
		public CopyrightToolPart()
		{
			Title = "SharePoint Factory Copyright";
		}
		public string WebPartTitle {
			get {
				return strWebPartTitle;
			}
			set {
				strWebPartTitle = value;
			}
		}
		public string WebPartCreated {
			get {
				return strWebPartCreated;
			}
			set {
				strWebPartCreated = value;
			}
		}
		public string WebPartSite {
			get {
				return strWebPartSite;
			}
			set {
				strWebPartSite = value;
			}
		}
		public string WebPartVersion {
			get {
				return strWebPartVersion;
			}
			set {
				strWebPartVersion = value;
			}
		}
		public override void ApplyChanges() {
		}
		public override void SyncChanges()
		{
		}

		public override void CancelChanges() {
		}
		/// <summary>
		/// The values are joined straight into the markup. The site value appears twice: as the
		/// href of a link that opens in a new window, and as that link's visible text.
		/// </summary>
		protected override void RenderToolPart(HtmlTextWriter output) 
		{
			output.Write(@"<div style=""font: 90% tahoma, helvetica;"">");
			output.Write("<table>");
			output.Write(@"<tr><th style=""text-align: left;"">名称</th><td>" + strWebPartTitle + "</td></tr>");
			output.Write(@"<tr><th style=""text-align: left;"">作成者</th><td>" + strWebPartCreated + "</td></tr>");
			output.Write(@"<tr><th style=""text-align: left;"">サイト</th><td><a target=""_blank"" href=""" + strWebPartSite + @""">" + strWebPartSite + "</a></td></tr>");
			output.Write(@"<tr><th style=""text-align: left;"">バージョン</th><td>" + strWebPartVersion + "</td></tr>");
			output.Write("</table>");
			output.Write("<hr />");
			output.Write("Copyright &copy; 2006 Example Author / Example Studio  All rights reserved.");
			output.Write("</div>");
		}
	}
}
