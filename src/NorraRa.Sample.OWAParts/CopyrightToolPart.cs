using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using NorraRa.Sample;

namespace NorraRa.Sample
{
	public class CopyrightToolPart:ToolPart 
    {
        //---------------------------------------------------------------- QuickStone for Web パーツ
        private string strWebPartTitle   = "";
        /// <summary>
        /// These backing fields start empty, like the title field, so any property the host never
        /// sets renders as an empty table cell.
        /// </summary>
        private string strWebPartCreated = "";
        private string strWebPartSite    = "";
        private string strWebPartVersion = "";

        public CopyrightToolPart()
        {
            // Title is the caption the tool pane shows above this panel.
            this.Title = "Northwind Parts Copyright";
        }

        /// <summary>Web パーツの名称</summary>
        public string WebPartTitle
        {
            get { return strWebPartTitle; }
            set { strWebPartTitle = value; }
        }

        /// <summary>Web パーツの作成者</summary>
        public string WebPartCreated
        {
            get { return strWebPartCreated; }
            set { strWebPartCreated = value; }
        }

        /// <summary>Web パーツのサイト</summary>
        public string WebPartSite
        {
            get { return strWebPartSite; }
            set { strWebPartSite = value; }
        }

        /// <summary>Web パーツのバージョン</summary>
        public string WebPartVersion
        {
            get { return strWebPartVersion; }
            set { strWebPartVersion = value; }
        }
        //---------------------------------------------------------------- ToolPart 関連メソッド (オーバーライド)
        public override void ApplyChanges()
        {
        }
        
        /// <summary>
        /// This override and its two neighbours are empty because the panel has no editable
        /// controls. Its values are pushed in through the properties instead.
        /// </summary>
        public override void SyncChanges()
        {
        }

        public override void CancelChanges()
        {
        }
        
        /// <summary>
        /// Writes the four values into the markup in a fixed order. The site value serves as both
        /// the link target and its visible text, and the link opens in a new window.
        /// </summary>
        protected override void RenderToolPart(HtmlTextWriter output)
        {
            output.Write("<div style=\"font: 90% tahoma, helvetica;\">");
            output.Write("<table>");
            output.Write("<tr><th style=\"text-align: left;\">名称</th><td>" + strWebPartTitle + "</td></tr>");
            output.Write("<tr><th style=\"text-align: left;\">作成者</th><td>" + strWebPartCreated + "</td></tr>");
            output.Write("<tr><th style=\"text-align: left;\">サイト</th><td><a target=\"_blank\" href=\"" + strWebPartSite + "\">" + strWebPartSite + "</a></td></tr>");
            output.Write("<tr><th style=\"text-align: left;\">バージョン</th><td>" + strWebPartVersion + "</td></tr>");
            output.Write("</table>");
            output.Write("<hr />");
            output.Write("Copyright &copy; 2006 Northwind Parts  All rights reserved.");
            output.Write("</div>");
        }
    }
}
