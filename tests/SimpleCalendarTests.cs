/*
 * Puts two SimpleCalendar parts on one page and checks that the shared stylesheet and script
 * includes are written once, while each part's inline script and div use its own qualifier.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace NorraRa.Sample.Tests
{
	public class SimpleCalendarTests: SiteTests
	{
		[Fact]
		public void TwoCalendarsShareIncludesAndEachDrawsIntoItsOwnElement() {
			WritePage("Two.aspx", "<cal:SimpleCalendar id=\"A\" runat=\"server\" /><cal:SimpleCalendar id=\"B\" runat=\"server\" />");

			string strPage = Get("Two.aspx");

			// Matches the resource path the site serves: any host, then /wpresources/ and the part
			// assembly's name.
			string strResources = "=\"http://[^/\"]+/wpresources/NorraRa\\.Sample\\.CalendarParts/";
			Assert.Single(Regex.Matches(strPage, "<link rel=\"stylesheet\" href" + strResources + "simplecalendar-stylesheet\\.css\""));
			Assert.Single(Regex.Matches(strPage, "<script language=\"JavaScript\" src" + strResources + "sharepoint-factory-holidaylib\\.js\""));
			Assert.Single(Regex.Matches(strPage, "<script language=\"JavaScript\" src" + strResources + "simplecalendar-script-include\\.js\""));
			foreach (string strQualifier in new[] { "WPQA", "WPQB" }) {
				// The [^<]* runs keep each match inside one script element, so the qualifier found
				// belongs to the script directly before its div.
				Assert.Matches("<script language=\"JavaScript\">\\s*<!--[^<]*\"simplecalendar" + strQualifier + "\"[^<]*</script>\\s*<div id=\"simplecalendar" + strQualifier + "\"></div>", strPage);
			}
			Assert.DoesNotContain("_WPQ_", strPage);
		}
	}
}
