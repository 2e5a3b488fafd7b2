/*
 * Two size choices; Moyen is value 0 and so the default.
 */
namespace Ortho
{
    public enum BoutonMenuOrthoTaille { Moyen, Grand }
}
