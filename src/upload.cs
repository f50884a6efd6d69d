/*
 * Receives an HTTP upload, saves the first posted file under a temporary name in the configured
 * temporary media folder, and replies with JSON holding the original file name and the saved path
 * relative to the application root.
 */
using System;
using System.IO;
using GeneXus.Configuration;
using GeneXus.Utils;
using Newtonsoft.Json;

namespace GeneXus.Programs
{
	public class upload : System.Web.IHttpHandler
	{
		public System.Boolean IsReusable { get{return false;} }

		public void ProcessRequest(System.Web.HttpContext context)
		{
			string sPrefix = Preferences.getTMP_MEDIA_PATH();
			// A path ending in two backslashes loses its last one.
			if (sPrefix.EndsWith("\\\\"))
			{
				sPrefix = sPrefix.Substring(0, sPrefix.Length - 1);
			}
			// With no posted file, the response stays empty.
			if (context.Request.Files.Count == 0)
				return;
			try
			{
				System.Web.HttpPostedFile current = context.Request.Files[0];
				string sOriginalFileName = current.FileName;
				string sExt=Path.GetExtension(sOriginalFileName);
				if (sExt.StartsWith(".")) sExt = sExt.Substring(1);
				string sSuffix = Path.GetFileNameWithoutExtension(sOriginalFileName);
				String tempFile = FileUtil.getTempFileName(sPrefix, sSuffix, "tmp", 0);
				current.SaveAs(tempFile);
				string root = context.Server.MapPath(context.Request.ApplicationPath) + Path.DirectorySeparatorChar;

				// Stripping the mapped root gives a relative path only when the temp file lies
				// under the application folder.
				string relativePath = tempFile.Replace(root, "");
				var json = JsonConvert.SerializeObject(new { filename = sOriginalFileName, path = relativePath });
				context.Response.Write(json);
			}
			catch (Exception e)
			{
				// Failures still return status 200, with a fixed marker before the exception
				// message.
				context.Response.StatusCode = (int) System.Net.HttpStatusCode.OK;
				context.Response.Write("#ERROR512#"+e.Message);

			}

		}
	}
}
