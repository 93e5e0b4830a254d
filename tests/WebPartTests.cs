/*
 * Checks the web parts both directly and through served pages: the tool parts each part offers for
 * its tool pane, the red error shown when a resource file is missing, and the CacheMinutes cache,
 * which keeps a part's first HTML for each user.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using Microsoft.SharePoint.WebPartPages;
using NorraRa.Sample.CalendarParts;
using NorraRa.Sample.OWAParts;
using Xunit;

namespace NorraRa.Sample.Tests
{
	public class WebPartTests: SiteTests
	{
		/// <summary>
		/// Renders a control on its own, with no page, into a string so tool part output can be
		/// searched.
		/// </summary>
		private static string render(Control objControl) {
			StringWriter objWriter = new StringWriter();
			objControl.RenderControl(new HtmlTextWriter(objWriter));
			return objWriter.ToString();
		}

		[Theory]
		[InlineData(typeof(SimpleCalendar), "カレンダー Web パーツ", "Example Author / Example Studio", "http://blog.example-studio.example/", "0.11 (2006.08.24)")]
		[InlineData(typeof(OWAGeneral), "OWA 汎用 Web パーツ", "Northwind Parts", "http://blog.northwind.example/", "0.10 (2006.02.26)")]
		public void ToolPaneShowsCustomPropertiesStandardPartAndOwnCopyright(Type objType, string strTitle, string strAuthor, string strSite, string strVersion) {
			ToolPart[] arrParts = ((WebPart)Activator.CreateInstance(objType)).GetToolParts();

			Assert.Equal(new[] { "CustomPropertyToolPart", "WebPartToolPart", "CopyrightToolPart" }, arrParts.Select(objPart => objPart.GetType().Name));
			Assert.Contains("カスタム Web パーツ設定", render(arrParts[0]));
			Assert.Same(objType.Assembly, arrParts[2].GetType().Assembly);
			string strCopyright = render(arrParts[2]);
			Assert.Contains("<td>" + strTitle + "</td>", strCopyright);
			Assert.Contains("<td>" + strAuthor + "</td>", strCopyright);
			Assert.Contains("href=\"" + strSite + "\"", strCopyright);
			Assert.Contains("<td>" + strVersion + "</td>", strCopyright);
		}

		[Fact]
		public void MissingResourceFileShowsRedErrorNamingIt() {
			// With both HTML resource files gone, the default page is expected to show an error
			// naming each file in place of its HTML.
			File.Delete(Path.Combine(Dir, "wpresources/NorraRa.Sample.CalendarParts/simplecalendar-html.htm"));
			File.Delete(Path.Combine(Dir, "wpresources/NorraRa.Sample.OWAParts/owageneral-html.htm"));

			string strPage = Get("Default.aspx");

			Assert.Matches("<div style=\"color: red; font-weight: bold;[^>]*>[^<]*simplecalendar-html.htm", strPage);
			Assert.Matches("<div style=\"color: red; font-weight: bold;[^>]*>[^<]*owageneral-html.htm", strPage);
		}

		[Theory]
		[InlineData("cal:SimpleCalendar", "NorraRa.Sample.CalendarParts/simplecalendar-html.htm", "<div id=\"simplecalendarWPQCached\"></div>")]
		[InlineData("owa:OWAGeneral", "NorraRa.Sample.OWAParts/owageneral-html.htm", "<iframe id=\"owageneralWPQCached\"")]
		public void CacheMinutesKeepsEachUsersFirstHtmlWhileZeroReadsTheFileAgain(string strTag, string strHtmlFile, string strFirstHtml) {
			// Page_Init takes the user name from the user query value, so requests can come from
			// different users; Cached keeps its HTML for five minutes, Live does not cache.
			WritePage("Cache.aspx", "<script runat=\"server\">void Page_Init(object objSender, EventArgs objArgs) {"
				+ " Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(Request[\"user\"]), null); }</script>"
				+ "<" + strTag + " id=\"Cached\" CacheMinutes=\"5\" runat=\"server\" /><" + strTag + " id=\"Live\" runat=\"server\" />");
			Get("Cache.aspx?user=a");
			// The first request fills the cache, which outlives it because Get reuses one
			// application host for the whole test.
			File.WriteAllText(Path.Combine(Dir, "wpresources", strHtmlFile), "<p id=\"changed_WPQ_\"></p>");

			string strPage = Get("Cache.aspx?user=a");

			Assert.Contains(strFirstHtml, strPage);
			Assert.DoesNotContain("changedWPQCached", strPage);
			Assert.Contains("<p id=\"changedWPQLive\"></p>", strPage);
			// User b has no cached entry of its own, so Cached reads the changed file as well.
			Assert.Contains("<p id=\"changedWPQCached\"></p>", Get("Cache.aspx?user=b"));
		}
	}
}
