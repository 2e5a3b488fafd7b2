/*
 * List types for CSV data: each line is a list of strings.
 */
namespace Welteria.Tools.Db.Generique
{
	public class CsvLigne : Liste<string> { }
	public class CsvLignes : Liste<CsvLigne> { }
}
