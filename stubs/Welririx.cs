// Stand-in for the Welririx web framework, which is not to be had: the members that the project calls.
using System;
using System.Data;
using System.Web;
using Npgsql;

namespace Welririx.Core
{
	/// <summary>
	/// The outcome of an action: success, or an error with its description.
	/// </summary>
	public class Result
	{
		private readonly string m_Description;

		/// <summary>
		/// A failing result carrying the error's description.
		/// </summary>
		public Result(string description)
		{
			m_Description = description;
		}

		public static Result Success
		{
			get { return new Result(null); }
		}

		public bool IsSuccess
		{
			get { return m_Description == null; }
		}

		public string Description
		{
			get { return m_Description; }
		}
	}

	public static class ServerApplication
	{
		private static string s_Path;

		public static string Path
		{
			get { return s_Path; }
			set { s_Path = value; }
		}
	}

	/// <summary>
	/// Sign-in stand-in: the provider is the connection string in WELRIRIX_PROVIDER.
	/// </summary>
	public static class CurrentUser
	{
		public static string GetProvider()
		{
			return Environment.GetEnvironmentVariable("WELRIRIX_PROVIDER");
		}
	}
}

namespace Welririx.Core.Business
{
}

namespace Welririx.Core.Data
{
	public static class DataServices
	{
		/// <summary>
		/// Runs the SQL and fills a new DataSet with its rows.
		/// </summary>
		/// <returns>A failing <see cref="Result"/> with the error's message if the SQL fails.</returns>
		public static Result ExecSQL(string provider, string sql, IDataParameter[] parameters, ref DataSet dataSet)
		{
			try
			{
				using (NpgsqlConnection connection = new NpgsqlConnection(provider))
				using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
				{
					dataSet = new DataSet();
					new NpgsqlDataAdapter(command).Fill(dataSet);
				}
				return Result.Success;
			}
			catch (Exception ex)
			{
				return new Result(ex.Message);
			}
		}
	}
}

namespace Welririx.UI.Web
{
	using Welririx.Core;

	public static class CmdShowMessageBox
	{
		public enum MessageBoxType
		{
			OK
		}
	}

	public class VisualContext
	{
		/// <summary>
		/// The page that the current request is handling, if any.
		/// </summary>
		public System.Web.UI.Page Page
		{
			get { return HttpContext.Current?.Handler as System.Web.UI.Page; }
		}
	}

	/// <summary>
	/// An applet with a view page; the host's side is RunRoundTrip, ViewPage and MessageBoxText.
	/// </summary>
	public abstract class VisualApplet
	{
		private readonly VisualContext m_VContext = new VisualContext();
		private string m_ViewPage;
		private string m_MessageBoxText;

		protected abstract string PageUrl { get; }

		/// <summary>
		/// The application's root folder.
		/// </summary>
		protected string PagePath
		{
			get { return "~"; }
		}

		protected VisualContext VContext
		{
			get { return m_VContext; }
		}

		public string ViewPage
		{
			get { return m_ViewPage; }
		}

		public string MessageBoxText
		{
			get { return m_MessageBoxText; }
		}

		/// <summary>
		/// Runs one client-server round trip of the applet.
		/// </summary>
		/// <param name="first">True on the applet's first round trip.</param>
		public Result RunRoundTrip(bool first)
		{
			Result result = RetrieveStateSettings();
			if (result.IsSuccess)
			{
				result = InitialLoad();
			}
			if (result.IsSuccess && first)
			{
				result = SetDefaultValues();
			}
			if (result.IsSuccess)
			{
				result = InitView();
			}
			SaveStateSettings(true);
			return result;
		}

		protected virtual Result InitialLoad()
		{
			return Result.Success;
		}

		protected virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		public abstract Result InitView();

		protected virtual Result RetrieveStateSettings()
		{
			return Result.Success;
		}

		protected virtual void SaveStateSettings(bool final)
		{
		}

		protected void SetViewPage(string url)
		{
			m_ViewPage = url;
		}

		protected void OpenMessageBox(string text)
		{
			m_MessageBoxText = text;
		}

		protected void OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, int width, int height, bool modal)
		{
			m_MessageBoxText = text;
		}
	}
}

namespace Welririx.UI.Web.Controls
{
	public class Page : System.Web.UI.Page
	{
		private string m_HeaderTitle;

		public string HeaderTitle
		{
			get { return m_HeaderTitle; }
			set { m_HeaderTitle = value; }
		}
	}

	public class NavigationBar
	{
	}

	public class Grid
	{
	}

	public class GridColumn
	{
	}

	public class TextTemplate
	{
	}
}
