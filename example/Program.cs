using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

using Welririx.Core;
using Welririx.MetaData;

namespace Welririx.Example
{
	/// <summary>
	/// Does the Welririx host's part for the Export MetaData applet: runs its round trip, renders
	/// its view page, then clicks OK and prints the report.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			// The first argument is required; without it this throws before the applet runs.
			ServerApplication.Path = args[0];
			DBInstallApplet applet = new DBInstallApplet();
			Result result = applet.RunRoundTrip(true);
			if (result.IsSuccess)
			{
				// The root is the folder above the one holding this assembly, so the new domain
				// can load PageHost from its bin folder, as ASP.NET hosting expects.
				string root = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Program).Assembly.Location));
				PageHost host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", root);
				Console.WriteLine(host.Render(Path.GetFileName(applet.ViewPage)));
				result = applet.OnOKClick();
			}
			// On failure the error description is printed and the exit code is 1.
			Console.WriteLine(result.IsSuccess ? applet.MessageBoxText : result.Description);
			return result.IsSuccess ? 0 : 1;
		}
	}

	/// <summary>
	/// Renders the application's pages in its own domain.
	/// </summary>
	public class PageHost : MarshalByRefObject
	{
		public string Render(string page)
		{
			StringWriter writer = new StringWriter();
			// The page path is taken relative to the application root, with an empty query string;
			// the output goes into the writer.
			HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", writer));
			return writer.ToString();
		}
	}
}
