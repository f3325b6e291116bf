using System.Data;
using System.IO;
using System.Text;

using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.MetaData
{
	/// <summary>
	/// Exports the metadata of each product, read from the METADATA schema, into files.
	/// </summary>
	public class MetaDataExporter
	{
		/// <summary>
		/// Writes one deployment file per product, holding the product's tables.
		/// </summary>
		/// <param name="productDescription">The exported file names, as HTML lines.</param>
		/// <returns>The <see cref="Result"/> object indicating the success or error of the action.</returns>
		public Result CreateDeploymentFiles(string outputDirectory, string provider, bool reserved1, out string productDescription, bool reserved2)
		{
			StringBuilder description = new StringBuilder();
			// The SQL ends at "PRODUCTKEY = " because ExportProducts appends each product's key
			// and " ORDER BY 1".
			Result result = ExportProducts(outputDirectory, provider, "SELECT TABLEKEY, NAME FROM METADATA.DBTABLE WHERE PRODUCTKEY = ", ".xml", description);
			productDescription = description.ToString();
			return result;
		}

		/// <summary>
		/// Writes one licensing file per product, holding the product's key and name.
		/// </summary>
		/// <returns>The <see cref="Result"/> object indicating the success or error of the action.</returns>
		public Result WriteOutLicensingFiles(string outputDirectory, string provider)
		{
			return ExportProducts(outputDirectory, provider, "SELECT PRODUCTKEY, NAME FROM METADATA.PRODUCT WHERE PRODUCTKEY = ", ".lic", new StringBuilder());
		}

		/// <summary>
		/// Writes each product's rows that the SQL selects by its key into a file named after it.
		/// </summary>
		private Result ExportProducts(string outputDirectory, string provider, string sql, string extension, StringBuilder description)
		{
			DataSet products = null;
			// Products are read in key order, so files are written and listed in that order
			// (Sales.xml before Stock.xml).
			Result result = DataServices.ExecSQL(provider, "SELECT PRODUCTKEY, NAME FROM METADATA.PRODUCT ORDER BY PRODUCTKEY", null, ref products);
			if (!result.IsSuccess)
			{
				return result;
			}
			Directory.CreateDirectory(outputDirectory);
			foreach (DataRow product in products.Tables[0].Rows)
			{
				DataSet rows = null;
				// The key is concatenated into the SQL text, and rows come back ordered by the
				// first selected column.
				result = DataServices.ExecSQL(provider, sql + product["PRODUCTKEY"] + " ORDER BY 1", null, ref rows);
				if (!result.IsSuccess)
				{
					// The first failing product stops the export; files already written are left
					// in place.
					return result;
				}
				// Files are named after the product's NAME, so two products with the same name
				// write the same file.
				string fileName = product["NAME"] + extension;
				rows.WriteXml(Path.Combine(outputDirectory, fileName));
				description.Append(fileName + "<br>");
			}
			// With no products, this is the first query's success, and only the directory is
			// created.
			return result;
		}
	}
}
