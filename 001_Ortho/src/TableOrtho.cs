/*
 * Grid of the program's screens: the toolkit's table, read-only with whole-row selection, as the
 * screens' designers configure it.
 */
namespace Ortho
{
    public class TableOrtho : Welteria.Tools.Table
    {
    }
}
