// ATTENTION: les csv gérés sont pour l'instant ceux de CsvParseur !

namespace Welteria.Tools.Db.Generique
{
    public interface ICsv
    {
        ICsv DepuisCsv(string csv);
        string VersCsv(string[] champsInclus = null, string[] champsExclus = null);
    }
}
