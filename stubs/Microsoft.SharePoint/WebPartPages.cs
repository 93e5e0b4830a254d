// A plain stand-in for SharePoint (Windows SharePoint Services), written for this project from the web part packs' calls:
// the web part and tool part base classes, with what SharePoint itself does for them (resource path, tokens, part cache).
using System;
using System.Web.Caching;
using System.Web.UI;
using Microsoft.SharePoint.WebControls;

namespace Microsoft.SharePoint.WebPartPages
{
	public enum Storage { Personal, Shared }

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class WebPartStorageAttribute: Attribute
	{
		/// <summary>
		/// The storage choice is ignored in this stub. SharePoint uses it to keep a property per
		/// user or shared.
		/// </summary>
		public WebPartStorageAttribute(Storage objStorage) {
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class FriendlyNameAttribute: Attribute
	{
		public FriendlyNameAttribute(string strName) {
		}
	}

	public class WebPart: Control
	{
		/// <summary>Where the site serves this part's assembly's resource files.</summary>
		public string ClassResourcePath {
			get { return SPControl.GetContextWeb(Context).Url + "/wpresources/" + GetType().Assembly.GetName().Name; }
		}
		/// <summary>Unique for each part on a page; fit for element ids and script names.</summary>
		public string Qualifier {
			get { return "WPQ" + ClientID; }
		}
		/// <summary>
		/// Only _WPQ_ is replaced in this stub, whereas SharePoint's ReplaceTokens also replaces
		/// other tokens such as _WPR_.
		/// </summary>
		public string ReplaceTokens(string strText) {
			return strText.Replace("_WPQ_", Qualifier);
		}
		private string makeCacheKey(Storage objStorage, string strKey) {
			string strUser = objStorage == Storage.Personal && Context.User != null ? Context.User.Identity.Name : "";
			return String.Join("|", "PartCache", objStorage, strUser, Page.Request.Path, UniqueID, strKey);
		}
		public object PartCacheRead(Storage objStorage, string strKey) {
			return Context.Cache[makeCacheKey(objStorage, strKey)];
		}
		public void PartCacheWrite(Storage objStorage, string strKey, object objData, TimeSpan objTimeout) {
			Context.Cache.Insert(makeCacheKey(objStorage, strKey), objData, null, DateTime.UtcNow.Add(objTimeout), Cache.NoSlidingExpiration);
		}
		protected override void Render(HtmlTextWriter output) {
			RenderWebPart(output);
		}
		protected virtual void RenderWebPart(HtmlTextWriter output) {
		}
		public virtual ToolPart[] GetToolParts() {
			return new ToolPart[0];
		}
	}

	public class ToolPart: Control
	{
		private string strTitle = "";
		public string Title {
			get { return strTitle; }
			set { strTitle = value; }
		}
		public virtual void ApplyChanges() {
		}
		public virtual void SyncChanges() {
		}
		public virtual void CancelChanges() {
		}
		protected override void Render(HtmlTextWriter output) {
			RenderToolPart(output);
		}
		protected virtual void RenderToolPart(HtmlTextWriter output) {
		}
	}

	/// <summary>The standard web part properties; here it shows only its title.</summary>
	public class WebPartToolPart: ToolPart
	{
		public WebPartToolPart() {
			Title = "Web Part Properties";
		}
		protected override void RenderToolPart(HtmlTextWriter output) {
			output.Write("<div>" + Title + "</div>");
		}
	}

	/// <summary>The part's own browsable properties; here it shows its title and the category it expands.</summary>
	public class CustomPropertyToolPart: ToolPart
	{
		private string strCategory = "";
		public CustomPropertyToolPart() {
			Title = "Custom Properties";
		}
		public void Expand(string strCategory) {
			this.strCategory = strCategory;
		}
		protected override void RenderToolPart(HtmlTextWriter output) {
			output.Write("<div>" + Title + ": " + strCategory + "</div>");
		}
	}
}
