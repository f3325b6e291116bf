using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

using Welririx.Core;

namespace Welririx.MetaData
{
    /// <summary>
    /// This is the code-behind for the DBInstallPage.
    /// </summary>
    public class DBInstallPage : Welririx.UI.Web.Controls.Page
    {
        // Start special content - Don't remove this comment! Partitioned Methods-generated

        protected Welririx.UI.Web.Controls.NavigationBar NBGenCode;
        protected Welririx.UI.Web.Controls.Grid gdProductFamilies;
        protected Welririx.UI.Web.Controls.GridColumn gdcol_Key;
        protected Welririx.UI.Web.Controls.GridColumn gdcol_Name;
        protected Welririx.UI.Web.Controls.Grid Grid1;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.TextTemplate TextTemplate1;
        protected Welririx.UI.Web.Controls.GridColumn GDColName;
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            // This runs on every load, postbacks included.
            HeaderTitle = "Export MetaData";
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Page_Load handler is already
            // attached when the lifecycle raises Load.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }

        string GetMapPath()
        {
            // This maps the application's virtual root to its physical directory on the server.
            return MapPath(Request.ApplicationPath);
        }

        /// <summary>
        /// The internal getter exposes the mapped path to code in the same assembly.
        /// </summary>
        internal string getMapPath
        {
            get { return GetMapPath(); }
        }
        
        // End special content - Don't remove this comment! Partitioned Methods-generated

    }
}   
