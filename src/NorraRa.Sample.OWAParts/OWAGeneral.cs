/*
 * A SharePoint web part that shows one Exchange mailbox folder through OWA. It emits a VBScript
 * block and an HTML fragment, both read from files in the part's class resource folder.
 * RenderWebPart either builds this output on every request or serves it from the per-user part
 * cache. generateData and displayData do the building, and makeScriptDefinition prepends VBScript
 * variables holding the server name and the query string chosen by TargetFolder. A failure at any
 * stage becomes red message and stack-trace markup rather than a thrown exception.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.WebControls;
using NorraRa.Sample;

namespace NorraRa.Sample.OWAParts
{
	[DefaultProperty("Text")]
	[ToolboxData("<{0}:OWAGeneral runat=server></{0}:OWAGeneral>")]
	[XmlRoot(Namespace="NorraRa.Sample.OWAParts")]
	public class OWAGeneral : Microsoft.SharePoint.WebPartPages.WebPart
	{
        //-------------------------------- QuickStone 専用定数
        private const string cstrWebPartTitle   = "OWA 汎用 Web パーツ";             // Web パーツの名称
        private const string cstrWebPartCreate  = "Northwind Parts";  // Web パーツの作成者
        private const string cstrWebPartSite    = "http://blog.northwind.example/"; // Web パーツの配付サイト
        private const string cstrWebPartVersion = "0.10 (2006.02.26)";           // Web パーツのバージョン

        // V 2.x 専用定数
        private const string cstrCategory       = "カスタム Web パーツ設定";
        private const string cstrCacheName      = "NorraRa.Sample.OWAParts.OWAGeneral";
        private const string cstrHtmlFile       = "owageneral-html.htm";
        private const string cstrVBScriptFile   = "owageneral-script.vbs";
        /// <summary>
        /// Zero, the default, turns caching off in RenderWebPart.
        /// </summary>
        private const int    cintCacheMinutes   = 0;
        private const string cstrExchangeServer = "";
        private const OWAFolderList cobjTargetFolder = OWAFolderList.受信トレイ;

        //------------------------------ カスタムプロパティの定義
        /// <summary>カスタムプロパティ 1つ目: 処理結果のキャッシュ時間</summary>
        [WebPartStorage( Storage.Personal )]
        [Category(cstrCategory)]
        [Browsable(true)]
        [DefaultValue(cintCacheMinutes)]
        [FriendlyNameAttribute("キャッシュ時間 (分単位)")]
        [Description("Web パーツ表示内容をキャッシュする時間を指定します。")]
        public int CacheMinutes
        {
            get
            {
                return _intCacheMinutes;
            }
            set
            {
                _intCacheMinutes = value;
            }
        }
        private int _intCacheMinutes = cintCacheMinutes;
        
        /// <summary>カスタムプロパティ 2つ目: OWA サーバー名</summary>
        [WebPartStorage( Storage.Personal )]
        [Category(cstrCategory)]
        [Browsable(true)]
        [DefaultValue(cstrExchangeServer)]
        [FriendlyNameAttribute("Exchange サーバー名")]
        [Description("OWA アクセス先の Exchange サーバー名を指定します。")]
        public string ExchangeServer
        {
            // Emitted into the script as a quoted VBScript literal. A null value makes the foreach
            // in toVBScriptString throw, and displayData turns that into error markup.
            get
            {
                return _strExchangeServer;
            }
            set
            {
                _strExchangeServer = value;
            }
        }
        private string _strExchangeServer = cstrExchangeServer;

        /// <summary>カスタムプロパティ 3つ目: 表示対象フォルダ</summary>
        public enum OWAFolderList
        {
            /// <summary>
            /// Member order matters: each member's numeric value indexes carrQueryString. 受信トレイ (0)
            /// selects the inbox string, 予定表 (1) the calendar string, and 仕事 (2) the tasks string.
            /// </summary>
            受信トレイ,
            予定表,
            仕事
        }
        /// <summary>
        /// Adding an enum member without a matching entry here sends the index in
        /// makeScriptDefinition out of range, which surfaces as error markup.
        /// </summary>
        private string[] carrQueryString = { "?cmd=loadmodule&part=1&module=inbox&view=Two Line",
                                               "?cmd=loadmodule&part=1&module=calendar"        ,
                                               "?cmd=loadmodule&part=1&module=tasks"          };
        
        [WebPartStorage( Storage.Personal )]
        [Category(cstrCategory)]
        [Browsable(true)]
        [DefaultValue(cobjTargetFolder)]
        [FriendlyNameAttribute("OWA フォルダ")]
        [Description("表示対象となるメールボックス内の OWA フォルダを指定します。")]
        public OWAFolderList TargetFolder
        {
            get
            {
                return _objTargetFolder;
            }
            set
            {
                _objTargetFolder = value;
            }
        }
        private OWAFolderList _objTargetFolder = cobjTargetFolder;

        /// <summary>有効値判定関数</summary>
        public bool ShouldSerializeTargetFolder()
        {
            // 常に該当プロパティの値が toolpart により整理される
            return true;
        }
        
        //------------------------------ トゥールパーツの追加
        public override ToolPart[] GetToolParts()
        {
            // The array order is the order in which the tool pane lists the panels: custom
            // settings first, then the standard web part properties, then the information panel.
            ToolPart[] toolparts                       = new ToolPart[ 3 ];
            WebPartToolPart wptp                       = new WebPartToolPart();
            CustomPropertyToolPart custompropertytoolpart = new CustomPropertyToolPart();
            CopyrightToolPart quickstoneToolPart       = new CopyrightToolPart();

            quickstoneToolPart.WebPartTitle   = cstrWebPartTitle;
            quickstoneToolPart.WebPartCreated = cstrWebPartCreate;
            quickstoneToolPart.WebPartSite    = cstrWebPartSite;
            quickstoneToolPart.WebPartVersion = cstrWebPartVersion;
            
            // カスタムプロパティの指定と下位層の展開
            custompropertytoolpart.Expand( cstrCategory );

            toolparts[ 0 ] = custompropertytoolpart; // カスタムプロパティの設定
            toolparts[ 1 ] = wptp;                   // OOTB の Web パーツプロパティ
            toolparts[ 2 ] = quickstoneToolPart;     // QuickStone プロパティ

            return toolparts;
        }

        //------------------------------ 表示処理
        /// <summary>Web パーツ処理エラー専用の表示ルーチン</summary>
        private string makeErrorMessage( Exception objEx )
        {
            // 上段はメッセージ表示/下段はスタックトレース表示用
            return "<div style=\"color: red; font-weight: bold; padding-bottom: 5px; border-bottom: 1px dotted black;\">" +
                   objEx.Message + "</div>" +
                   "<div style=\"color: red; margin-top: 5px;\">" +
                   objEx.StackTrace + "</div>";
        }

        // VBScript の文字列リテラルを生成する
        private static string toVBScriptString(string strValue)
        {
            // Builds a quoted VBScript literal. A double quote is doubled, and control characters,
            // DEL, <, > and & are cut out of the literal and rejoined as ChrW(code) calls, so none
            // of them appears literally in the generated script. Example: a"b followed by a tab
            // becomes "a""b" & ChrW(9) & "". An empty input gives "".
            StringBuilder objSb = new StringBuilder("\"");
            foreach (char c in strValue)
            {
                if (c == '"')
                {
                    objSb.Append("\"\"");
                }
                else if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == 0x7f)
                {
                    objSb.AppendFormat("\" & ChrW({0}) & \"", (int)c);
                }
                else
                {
                    objSb.Append(c);
                }
            }
            objSb.Append("\"");
            return objSb.ToString();
        }

        // VBScript 定義部分 (パスを VBScript に伝搬するための処理)
        private string makeScriptDefinition()
        {
            StringBuilder objSb = new StringBuilder();

            objSb.Append("Dim gstrServer\n");
            objSb.Append("Dim gstrQueryString\n");
            // Only the server name is escaped; the query string goes between plain quotes, so
            // carrQueryString entries must contain no double quote.
            objSb.AppendFormat("gstrServer = {0}\n", toVBScriptString(ExchangeServer));
            objSb.AppendFormat("gstrQueryString = \"{0}\"\n", carrQueryString[ (int)TargetFolder ]);

            return ReplaceTokens(objSb.ToString());
        }

        /// <summary>メイン表示処理</summary>
        private void displayData(StringBuilder objSb)
        {
            try
            {
                //-------------------------------- 初期化
				SPWeb objSpWeb = SPControl.GetContextWeb( Context );
				// ClassResourcePath is a URL. Removing the current web's URL from it leaves a
				// server-relative path, which Page.MapPath turns into the physical folder holding
				// the two resource files.
				string strPhysicalPath = Page.MapPath( base.ClassResourcePath.Replace( objSpWeb.Url, "" ) );

                WebPartResource objHTML   = new WebPartResource( strPhysicalPath + @"\" + cstrHtmlFile );
                WebPartResource objScript = new WebPartResource( strPhysicalPath + @"\" + cstrVBScriptFile );
                // Prepending puts the Dim and assignment lines ahead of the file's own code, so
                // that code can read gstrServer and gstrQueryString.
                objScript.addBeforeText( makeScriptDefinition() );

                //-------------------------------- 出力
                objSb.Append( ReplaceTokens(objScript.VBScriptBlock ) );
                // The script block is appended before the HTML. Both pass through ReplaceTokens so
                // that per-instance tokens in the files are substituted before output.
                objSb.Append( ReplaceTokens(objHTML.Text) );
            }
            catch( Exception objEx )
            {
                // A missing resource file, a null server name or an out-of-range folder value all
                // end here. The error markup is appended to whatever was already built.
                objSb.Append(makeErrorMessage(objEx));
            }
        }

        /// <summary>戻り値取得用のカーネル外殻</summary>
        private StringBuilder generateData()
        {
            StringBuilder objSb = new StringBuilder();

            try
            {
                // displayData catches its own exceptions, so this handler is a second layer for
                // anything thrown inside displayData's catch block.
                displayData(objSb);
            }
            catch (Exception objEx)
            {
                objSb.Append(makeErrorMessage(objEx));
            }

            return objSb;
        }

        //----------------------------------------------------------------/ メイン処理ルーチン
        /// <summary>メイン表示処理</summary>
        protected override void RenderWebPart(HtmlTextWriter output)
        {
            try
            {
                if (CacheMinutes == 0)
                {
                    // キャッシュの利用を指定しない場合: 常に処理を実施
                    output.Write(generateData().ToString());
                }
                else
                {
                    // キャッシュの利用を指定した場合: 事前にキャッシュしていた内容を表示する
                    string strStorageKey = cstrCacheName + this.Qualifier;
                    // The key joins a fixed name with Qualifier, which is unique per part instance
                    // on a page, so two copies of this part never share a cached result. Personal
                    // storage also keeps each user's output apart.
                    string strCache      = (string)PartCacheRead(Storage.Personal, strStorageKey);
                    if (strCache == null)
                    {
                        // キャッシュがない場合は、処理を実施した上でキャッシュに格納して表示する
                        PartCacheWrite(Storage.Personal, strStorageKey, generateData().ToString(), System.TimeSpan.FromMinutes(CacheMinutes));
                        // Read back after writing. Error markup from generateData is ordinary
                        // text, so it is cached for the same CacheMinutes as normal output.
                        strCache = (string)PartCacheRead(Storage.Personal, strStorageKey);
                    }
                    output.Write(strCache);
                }
            }
            catch (Exception objEx)
            {
                // Covers failures in reading or writing the cache, which lie outside
                // generateData's handlers.
                output.Write(makeErrorMessage(objEx));
            }
        }
    }
}
