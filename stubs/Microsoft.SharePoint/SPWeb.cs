// A plain stand-in for SharePoint (Windows SharePoint Services), written for this project from the web part packs' calls:
// the site of the current request.
using System;
using System.Web;

namespace Microsoft.SharePoint
{
	public class SPWeb
	{
		private string strUrl;
		internal SPWeb(HttpContext objContext) {
			HttpRequest objRequest = objContext.Request;
			strUrl = objRequest.Url.GetLeftPart(UriPartial.Authority) + objRequest.ApplicationPath.TrimEnd('/');
		}
		/// <summary>scheme://host:port and the application path, without a trailing slash.</summary>
		public string Url {
			get { return strUrl; }
		}
	}
}

namespace Microsoft.SharePoint.WebControls
{
	public class SPControl
	{
		public static SPWeb GetContextWeb(HttpContext objContext) {
			return new SPWeb(objContext);
		}
	}
}
