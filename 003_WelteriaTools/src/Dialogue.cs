/*
 * Shows standard message boxes whose text joins any number of objects, one per line, under a
 * shared title. The title set by TitreSuivant stays in force for every later dialogue until it is
 * changed. Error variants add an exception message, show only in test mode, or move focus to a
 * control first. OuiNon and Confirmer turn the clicked button into a result.
 */
using System.Windows.Forms;

///////////////////////////////////////////////////////////////////////////////////////////////////
// Fonctions standards faisant appel à des boites de dialogue standards. 

namespace Welteria.Tools
{
    #region Dialogue

    public class Dialogue
    {
        /// <summary>
        /// Static, so it is shared by all callers.
        /// </summary>
        private static string _titreSuivant = "Message";

        /// <summary>
        /// Puts each object's ToString on its own line, joined with "\n"; an empty array gives an
        /// empty message.
        /// </summary>
        private static string ConstruireMessage(object[] textes)
        {
            var result = string.Empty;
            for (var i = 0; i < textes.Length; i++)
            {
                if (i > 0)
                    result += "\n";

                result += textes[i].ToString();
            }
            return result;
        }

        public static void TitreSuivant(string titre)
        {
            _titreSuivant = titre;
        }

        public static void Info(params object[] textes)
        {
            MessageBox.Show(ConstruireMessage(textes), _titreSuivant, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Erreur(params object[] textes)
        {
            MessageBox.Show(ConstruireMessage(textes), _titreSuivant, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Exception(System.Exception e, params object[] textes)
        {
            var reponse = new Liste<object>();
            reponse.AddRange(textes);
            // The exception message becomes the last line; a null exception gives the text "Null
            // exception".
            reponse.Add(e == null ? "Null exception" : e.Message);
            Erreur(reponse.ToArray());
        }

        public static void ExceptionModeTest(System.Exception e, params object[] textes)
        {
            // Shown only when Projet.EnModeTest is true; otherwise nothing happens.
            if (Projet.EnModeTest)
                Exception(e, textes);
        }

        public static void ErreurModeTest(params object[] textes)
        {
            if (Projet.EnModeTest)
                Erreur(textes);
        }

        public static bool ErreurEtFocus(Control control, params object[] textes)
        {
            control.Focus();
            Erreur(textes);
            // Always false, so a validation method can return this call directly.
            return false;
        }

        public static bool OuiNon(params object[] textes)
        {
            var resultat = MessageBox.Show(ConstruireMessage(textes), _titreSuivant, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            // Only OK gives true; Cancel or closing the box gives false.
            return resultat == DialogResult.OK;
        }

        public static DialogueResultat Confirmer(params object[] textes)
        {
            var resultat = MessageBox.Show(ConstruireMessage(textes), _titreSuivant, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (resultat)
            {
                case DialogResult.Yes: return DialogueResultat.Oui;
                case DialogResult.No: return DialogueResultat.Non;
                case DialogResult.Cancel: return DialogueResultat.Annuler;
                // Any other result counts as Annuler.
                default: return DialogueResultat.Annuler;
            }
        }
    }

    #endregion
}
