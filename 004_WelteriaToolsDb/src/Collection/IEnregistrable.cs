/*
 * Requires only a settable integer Id for an object that can be stored.
 */
namespace Welteria.Tools.Db.Collection
{
    public interface IEnregistrable
    {
        int Id { get; set; }
    }
}
