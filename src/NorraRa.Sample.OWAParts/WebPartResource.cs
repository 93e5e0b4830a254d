/*
 * Holds the whole text of one file in memory and lets callers prepend or append strings. It
 * returns the text either as is or wrapped in a style, VBScript or JavaScript element. The
 * wrappers read the current content, so additions must be made before a block is taken.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;

namespace NorraRa.Sample
{
	/// <summary>
	/// Web パーツに限定した HTML データを取扱うためのクラス
	/// </summary>
	public class WebPartResource
	{
        private string strResource = "";

        /// <summary>
        /// 事前にファイルを読み込むコンストラクタ
        /// </summary>
        public WebPartResource(string strPath)
        {
            // Reads the entire file at construction. A missing or unreadable path throws here, so
            // no instance exists without loaded content.
            StreamReader objTR = new StreamReader(strPath);

            strResource = objTR.ReadToEnd();
            objTR.Close();
        }

        /// <summary>
        /// 内容の先頭に文字列を挿入する
        /// </summary>
        public void addBeforeText(string strText)
        {
            // Each call inserts its text in front of anything added by earlier calls, so the last
            // prepended text ends up first.
            strResource = strText + strResource;
        }

        /// <summary>
        /// 内容の末尾に文字列を挿入する
        /// </summary>
        public void addAfterText(string strText)
        {
            strResource += strText;
        }

        /// <summary>
        /// 加工済みの内容そのものを戻す
        /// </summary>
        public string Text
        {
            get
            {
                return strResource;
            }
        }

        /// <summary>
        /// 内容を包括した形で戻す
        /// </summary>
        public string StyleBlock
        {
            get
            {
                // The content sits inside HTML comment markers. No newline is added before -->, so
                // content without a trailing newline gets the marker on its own last line.
                return "<style>\n" +
                       "<!--\n" + 
                       strResource + 
                       "-->\n" + 
                       "</style>\n";
            }
        }


        /// <summary>
        /// 内容を包括した形で戻す
        /// </summary>
        public string VBScriptBlock
        {
            get
            {
                return "<script language=\"VBScript\">\n" +
                       "<!--\n" + 
                       strResource + 
                       "-->\n" + 
                       "</script>\n";
            }
        }

        /// <summary>
        /// 内容を包括した形で戻す
        /// </summary>
        public string JavaScriptBlock
        {
            get
            {
                return "<script language=\"JavaScript\">\n" +
                       "<!--\n" + 
                       strResource + 
                       "-->\n" + 
                       "</script>\n";
            }
        }

    }
}
