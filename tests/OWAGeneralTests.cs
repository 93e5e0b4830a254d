/*
 * Runs a page holding one OWAGeneral part for each target folder and checks the VBScript block it
 * emits, with both resource files inlined after _WPQ_ becomes the part's qualifier.
 */
using System.IO;
using Xunit;

namespace NorraRa.Sample.Tests
{
	public class OWAGeneralTests: SiteTests
	{
		[Theory]
		[InlineData("受信トレイ", "?cmd=loadmodule&part=1&module=inbox&view=Two Line")]
		[InlineData("予定表", "?cmd=loadmodule&part=1&module=calendar")]
		[InlineData("仕事", "?cmd=loadmodule&part=1&module=tasks")]
		public void RendersDefinitionsScriptAndFrameForTheFolder(string strFolder, string strQueryString) {
			// The server value holds a quote, < and &, so the expected script line doubles the
			// quote and builds the other two with ChrW(60) and ChrW(38); the id Mail gives the
			// qualifier WPQMail.
			WritePage("OWA.aspx", "<owa:OWAGeneral id=\"Mail\" ExchangeServer='mail\"1<2&3' TargetFolder=\"" + strFolder + "\" runat=\"server\" />");

			string strPage = Get("OWA.aspx");

			string strResources = Path.Combine(Dir, "wpresources/NorraRa.Sample.OWAParts/");
			Assert.Contains("<script language=\"VBScript\">\n<!--\nDim gstrServer\nDim gstrQueryString\n"
				+ "gstrServer = \"mail\"\"1\" & ChrW(60) & \"2\" & ChrW(38) & \"3\"\n"
				+ "gstrQueryString = \"" + strQueryString + "\"\n"
				+ File.ReadAllText(strResources + "owageneral-script.vbs").Replace("_WPQ_", "WPQMail") + "-->\n</script>\n"
				+ File.ReadAllText(strResources + "owageneral-html.htm").Replace("_WPQ_", "WPQMail"), strPage);
			Assert.DoesNotContain("_WPQ_", strPage);
		}
	}
}
