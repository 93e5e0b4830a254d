using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace NorraRa.Sample.Tests
{
	/// <summary>
	/// Tests on a copy of the example site, made for each test with this test assembly in its bin/,
	/// its pages run by Mono's ASP.NET in a domain of their own, as the host serves them.
	/// </summary>
	public abstract class SiteTests: IDisposable
	{
		/// <summary>
		/// A fresh directory for each test instance, removed again in Dispose.
		/// </summary>
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "norrara-site-" + Guid.NewGuid().ToString("N"));
		private Host objHost;
		private const string cstrPageFormat = "<%@ Page Language=\"C#\" %>\n"
			+ "<%@ Register TagPrefix=\"cal\" Namespace=\"NorraRa.Sample.CalendarParts\" Assembly=\"NorraRa.Sample.CalendarParts\" %>\n"
			+ "<%@ Register TagPrefix=\"owa\" Namespace=\"NorraRa.Sample.OWAParts\" Assembly=\"NorraRa.Sample.OWAParts\" %>\n"
			+ "<html><body><form runat=\"server\">{0}</form></body></html>";

		protected SiteTests() {
			string strBin = AppDomain.CurrentDomain.BaseDirectory;
			string strExample = Path.GetFullPath(Path.Combine(strBin, "../../../../example"));
			foreach (string strFile in Directory.GetFiles(strExample, "*", SearchOption.AllDirectories)) {
				// strFile minus the example root keeps its leading separator, e.g.
				// ".../example/wpresources/a.js" goes to Dir + "/wpresources/a.js".
				copy(strFile, Dir + strFile.Substring(strExample.Length));
			}
			// The part assemblies and this test assembly go into bin so the new host can load both
			// the parts and the Host type.
			foreach (string strFile in Directory.GetFiles(strBin, "*.dll")) {
				copy(strFile, Path.Combine(Dir, "bin", Path.GetFileName(strFile)));
			}
		}
		private static void copy(string strFrom, string strTo) {
			Directory.CreateDirectory(Path.GetDirectoryName(strTo));
			File.Copy(strFrom, strTo, true);
		}
		/// <summary>Writes a page that holds these web part tags.</summary>
		public void WritePage(string strPage, string strParts) {
			File.WriteAllText(Path.Combine(Dir, strPage), String.Format(cstrPageFormat, strParts));
		}
		public void Dispose() {
			Directory.Delete(Dir, true);
		}
		/// <summary>Runs the page at this address (a query string may follow it).</summary>
		public string Get(string strUrl) {
			if (objHost == null) {
				// Created on the first request, once the files are in place. Later requests in the
				// same test share its domain and therefore its cache.
				objHost = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Dir);
			}
			return objHost.Process(strUrl);
		}

		public class Host: MarshalByRefObject
		{
			public string Process(string strUrl) {
				StringWriter objWriter = new StringWriter();
				// Only the text between the first '?' and any second one becomes the query string.
				string[] arrUrl = strUrl.Split('?');
				HttpRuntime.ProcessRequest(new SimpleWorkerRequest(arrUrl[0], arrUrl.Length > 1 ? arrUrl[1] : "", objWriter));
				return objWriter.ToString();
			}
		}
	}
}
