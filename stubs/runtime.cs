// Stand-in for the runtime library: only what src/upload.cs calls.
using System.IO;
using System.Web;

namespace GeneXus.Configuration
{
	public class Preferences
	{
		public static string getTMP_MEDIA_PATH()
		{
			return Path.Combine(HttpRuntime.AppDomainAppPath, System.Web.Configuration.WebConfigurationManager.AppSettings["TMP_MEDIA_PATH"]);
		}
	}
}

namespace GeneXus.Utils
{
	public class FileUtil
	{
		public static string getTempFileName(string dir, string name, string extension, int reserved)
		{
			return Path.Combine(Directory.CreateDirectory(dir).FullName, name + System.Guid.NewGuid().ToString("N") + "." + extension);
		}
	}
}
