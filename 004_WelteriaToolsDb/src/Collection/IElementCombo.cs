/*
 * Supplies a display text, a value and an inclusion flag for a combo list entry.
 */
namespace Welteria.Tools.Db.Collection
{
    public interface IElementCombo
    {
        string ObtenirTextePourCombo();
        string ObtenirValeurPourCombo();
        bool InclurePourCombo();
    }
}
