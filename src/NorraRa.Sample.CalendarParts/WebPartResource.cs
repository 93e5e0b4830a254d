/*
 * Loads a whole text file when constructed and returns its content either as is or wrapped in a
 * style, VBScript or JavaScript block. Each wrapper places the content inside an HTML comment.
 * addBeforeText and addAfterText change the stored text, so any later output includes the
 * additions.
 */
using System.IO;

namespace NorraRa.Sample
{
	/// <summary>
	/// リソース ファイルを文字列、xml として取得するクラスです。
	/// </summary>
	public class WebPartResource
	{
		private string strResource = "";
		public WebPartResource(string strPath){
			// If the file cannot be opened, the constructor throws. SimpleCalendar's displayData
			// catches that.
			StreamReader objSr = new StreamReader(strPath);
			strResource = objSr.ReadToEnd();
			objSr.Close();
		}
		public void addBeforeText(string strText) {
			strResource = strText + strResource;
		}
		public void addAfterText(string strText) {
			strResource = strResource + strText;
		}

		public string Text {
			get {
				return strResource;
			}
		}
		public string StyleBlock {
			get {
				return "<style>\n<!--\n" + strResource + "-->\n</style>\n";
			}
		}
		public string VBScriptBlock {
			get {
				return "<script language=\"VBScript\">\n<!--\n" + strResource 
					+ "-->\n</script>\n";
			}
		}
		public string JavaScriptBlock {
			get {
				return "<script language=\"JavaScript\">\n<!--\n" + strResource
					+ "-->\n</script>\n";
			}
		}
	}
}
