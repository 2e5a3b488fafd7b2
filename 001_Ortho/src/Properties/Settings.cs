/*
 * The user's settings, kept between runs in the user's own configuration file: game length in
 * seconds, pre-display in tenths of a second, sounds, the speech voice and the word-list folder
 * (empty for the standard one). The defaults are the values that the settings screen starts from.
 */
using System.Configuration;

namespace Ortho.Properties
{
    internal sealed partial class Settings
    {
        [UserScopedSetting, DefaultSettingValue("60")]
        public int JeuDuree
        {
            get { return (int)this["JeuDuree"]; }
            set { this["JeuDuree"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public int JeuAffichage
        {
            get { return (int)this["JeuAffichage"]; }
            set { this["JeuAffichage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool JeuSons
        {
            get { return (bool)this["JeuSons"]; }
            set { this["JeuSons"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SyntheseNomVoix
        {
            get { return (string)this["SyntheseNomVoix"]; }
            set { this["SyntheseNomVoix"] = value; }
        }
    }
}
