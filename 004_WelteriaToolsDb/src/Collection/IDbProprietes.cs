/*
 * Exposes a database table name and the DbPropriete used as the unique identifier.
 */
namespace Welteria.Tools.Db.Collection
{
    public interface IDbProprietes
    {
        string DbTable { get; set; }
        DbPropriete DbIdUnique { get; set; }
    }
}
