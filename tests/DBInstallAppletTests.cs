/*
 * Tests the Export MetaData applet against a live database named by WELRIRIX_PROVIDER. Each test
 * starts from the constructor's seed: product 1 "Sales" owns ORDERS and CUSTOMERS, and product 2
 * "Stock" owns ITEMS. The tests check the files and report from an OK click, the failure path
 * without a database, the circular-reference message, and the example program's page-then-report
 * output.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.MetaData;
using Xunit;

namespace Welririx.Tests
{
	public class DBInstallAppletTests
	{
		/// <summary>
		/// xUnit builds a new instance per test, so each test writes into its own fresh temp
		/// folder.
		/// </summary>
		private readonly string m_Server = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public DBInstallAppletTests()
		{
			DataSet dataSet = null;
			Assert.True(DataServices.ExecSQL(CurrentUser.GetProvider(), "DELETE FROM METADATA.DBTABLE; DELETE FROM METADATA.PRODUCT;"
				+ "INSERT INTO METADATA.PRODUCT VALUES (1, 'Sales'), (2, 'Stock');"
				+ "INSERT INTO METADATA.DBTABLE VALUES (10, 'ORDERS', 1), (11, 'CUSTOMERS', 1), (20, 'ITEMS', 2)", null, ref dataSet).IsSuccess);
			ServerApplication.Path = m_Server;
		}

		/// <summary>
		/// Exposes the protected ReportCircularRefs so the test can call it directly.
		/// </summary>
		private class Reporter : DBInstallApplet
		{
			public void Report(StringCollection keys)
			{
				ReportCircularRefs(keys);
			}
		}

		[Fact]
		public void OKWritesEachProductsFiles()
		{
			DBInstallApplet applet = new DBInstallApplet();
			Assert.True(applet.OnOKClick().IsSuccess);
			string folder = Path.Combine(m_Server, "Deployment Files");
			string sales = File.ReadAllText(Path.Combine(folder, "Sales.xml"));
			Assert.Contains("ORDERS", sales);
			Assert.Contains("CUSTOMERS", sales);
			// ITEMS belongs to product 2, so its absence checks the per-product key filter.
			Assert.DoesNotContain("ITEMS", sales);
			Assert.Contains("Stock", File.ReadAllText(Path.Combine(folder, "Stock.lic")));
			// Products are read in PRODUCTKEY order, so Sales (1) comes before Stock (2).
			Assert.EndsWith("exported:<br><br>Sales.xml<br>Stock.xml<br>", applet.MessageBoxText);
		}

		[Fact]
		public void OKFailsWithoutDatabase()
		{
			string provider = CurrentUser.GetProvider();
			// Port 1 gives an unreachable server, and the variable is restored before asserting so
			// a failed assert cannot leave it changed.
			Environment.SetEnvironmentVariable("WELRIRIX_PROVIDER", "Host=127.0.0.1;Port=1;Username=postgres");
			DBInstallApplet applet = new DBInstallApplet();
			Result result = applet.OnOKClick();
			Environment.SetEnvironmentVariable("WELRIRIX_PROVIDER", provider);
			Assert.False(result.IsSuccess);
			Assert.NotEmpty(result.Description);
			Assert.Null(applet.MessageBoxText);
		}

		[Fact]
		public void ReportCircularRefsNamesTables()
		{
			Reporter applet = new Reporter();
			applet.Report(null);
			Assert.Null(applet.MessageBoxText);
			applet.Report(new StringCollection { "20", "x" });
			Assert.Equal("The following tables have circular references:\nName: ITEMS\tKey: 20\n"
				+ "Name: Unable to retrieve table name: invalid table key\tKey: x\n", applet.MessageBoxText);
		}

		[Fact]
		public void ExampleShowsPageThenReport()
		{
			// The server folder is passed as the argument that Program sets as
			// ServerApplication.Path.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/ApplicationServices/Solutions/SystemLibrary/MetaData_Generation/Product_Handlers/DBSetupApplet/bin/Example.exe") + "\" " + m_Server);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process process = Process.Start(start);
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.True(process.ExitCode == 0, output);
			// (?s) lets .* span lines, requiring the rendered page before the report.
			Assert.Matches("(?s)<title>Export MetaData</title>.*exported:<br><br>Sales.xml<br>Stock.xml<br>", output);
		}
	}
}
