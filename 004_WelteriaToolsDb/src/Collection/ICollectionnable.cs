/*
 * Requires an object to convert to and from CSV and to expose a settable integer Id.
 */
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Collection
{
    public interface ICollectionnable : ICsv
    {
        int Id { get; set; }
    }
}
