using System.Data;
using System.Data.OleDb;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.MetaData
{
	/// <summary>
	/// Applet to export the metadata deployment and licensing files.
	/// </summary>
	public class DBInstallApplet : VisualApplet
	{
		#region Members
		/// <summary>
		/// The value ends in a backslash, so OutputDirectory also ends in one.
		/// </summary>
		private string m_InitialOutputDirectory = "Deployment Files\\";
		#endregion


		#region Properties
		/// <summary>
		/// The path of the page to be displayed, relative to the applet's page path
		/// </summary>
        protected override string PageUrl
		{
            get { return base.PagePath + "/DBInstallPage.aspx"; }
		}
		#endregion


		#region Constructors
		/// <summary>
		/// The constructor
		/// </summary>
		public DBInstallApplet()
		{
		}
		#endregion


		#region Applet Overrides
		/// <summary>
		/// Any applet initialization code that needs to be executed before all the
		/// commands have completed executing and the view has been generated.
		/// </summary>
		/// <returns>The <see cref="Result"/> object indicating the success or error of the action.</returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			result = base.InitialLoad();

			if (result.IsSuccess)
			{
				System.Web.UI.Page page = VContext.Page;
			}

			return result;
		}

		/// <summary>
		/// This method is used to set any value fields to a default value.
		/// It is only called after the first time a establishContext is run.
		/// </summary>
		/// <returns>The <see cref="Result"/> object indicating the success or error of the action.</returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			result = base.SetDefaultValues();

			return result;
		}

		/// <summary>
		/// Initialize the view components.
		/// </summary>
		/// <returns>The <see cref="Result"/> object indicating the success or error of the action.</returns>
		public override Result InitView()
		{
			Result result = Result.Success;

			// set the page the default for the applet
            SetViewPage(PageUrl);

			return result;
		}

		/// <summary>
		/// Retrieve any settings saved between client-server round-trips.
		/// </summary>
		/// <returns>The <see cref="Result"/> object indicating the success or error of the action.</returns>
		protected override Result RetrieveStateSettings()
		{
			Result result = base.RetrieveStateSettings();

			if (result.IsSuccess)
			{
			}

			return result;
		}

		/// <summary>
		/// Save any variables that will persist between client-server round-trips.
		/// </summary>
		/// <param name="final">A flag which indicates if the view will not be recreated again
		/// during the client-server round trip.</param>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
		}
		#endregion

		#region Event Handlers

        public string OutputDirectory
        {
            get
            {
                // For example, a server path of C:\App gives C:\App\Deployment Files\.
                return ServerApplication.Path + "\\" + m_InitialOutputDirectory;
            }
        }

		/// <summary>
		/// Event Handler for when user clicks OK. Writes the deployment and licensing
		/// files to the output directory and reports the exported products.
		/// </summary>
		/// <returns>The <see cref="Result"/> object indicating the success or error of the action.</returns>
		public Result OnOKClick()
		{
			Result result = Result.Success;
            string productDescription = null;
			MetaDataExporter metaDataExporter = new MetaDataExporter();
            
            // The out parameter productDescription is filled here and later used as the body of
            // the success report.
            result = metaDataExporter.CreateDeploymentFiles(OutputDirectory, CurrentUser.GetProvider(), false, out productDescription, false);

			// Licensing files are written only after the deployment files succeed, so a failure
			// there leaves no licensing output.
			if (result.IsSuccess) 
			{
                result = metaDataExporter.WriteOutLicensingFiles(OutputDirectory, CurrentUser.GetProvider());
            }

            // The report appears only when both exports succeed. Otherwise the failing Result is
            // returned without a message.
            if (result.IsSuccess)
            {
				string strReport = "<br>The following product files were exported:<br><br>" + productDescription;
                					
                this.OpenMessageBox(strReport, CmdShowMessageBox.MessageBoxType.OK, 600, 600, true);
            }

			return result;
		}

		public Result ExpandTree()
		{
			Result result = Result.Success;

			return result;
		}

		#endregion
        
        protected void ReportCircularRefs(StringCollection oCircularRefs)
		{
			// A null or empty collection shows no message box at all.
			if (oCircularRefs == null|| oCircularRefs.Count == 0)
			{
				return;
			}

			StringBuilder strReportString = new StringBuilder("The following tables have circular references:\n");

			string strSQL;
			// The same DataSet is passed by ref for every key, so each lookup reuses it.
			DataSet dsTableNames = null;
			Result result;
            foreach (string strTableKey in oCircularRefs)
            {
				long lTableKey;
				// Keys that do not parse as a long are never queried. The SQL text only ever holds
				// the parsed number.
				bool bValidKey = long.TryParse(strTableKey, out lTableKey);
				result = Result.Success;
				if (bValidKey)
				{
					// InvariantCulture keeps the number's formatting independent of the server
					// culture.
					strSQL = "SELECT NAME FROM METADATA.DBTABLE WHERE TABLEKEY = " + lTableKey.ToString(System.Globalization.CultureInfo.InvariantCulture);
					result = DataServices.ExecSQL(CurrentUser.GetProvider(), strSQL, null, ref dsTableNames);
				}
                strReportString.Append("Name: ");
				
				// Invalid keys still get a line in the report, so none are silently dropped.
				if (!bValidKey)
				{
					strReportString.Append("Unable to retrieve table name: invalid table key" + '\t');
				}
				else if (result.IsSuccess)
				{
					strReportString.Append(dsTableNames.Tables[0].Rows[0]["NAME"].ToString() + '\t');
				}
				else
					strReportString.Append("Unable to retrieve table name: " + result.Description + '\t');
                
				strReportString.Append("Key: ");
                // The raw string key is appended, so unparseable keys appear exactly as received.
                strReportString.Append(strTableKey);
                strReportString.Append('\n');
            }
			this.OpenMessageBox(strReportString.ToString());
        }
	}
}
