/*
 * Keeps at most one tooltip per control in a static dictionary, so setting a control's text
 * replaces its earlier tooltip instead of stacking another. The static delays start from a default
 * ToolTip's values and are copied onto each tooltip when it is created, so later changes only
 * affect tooltips set afterwards. When Actif is false, SetBulleText does nothing and existing
 * tooltips stay as they are. For a Bouton with a hot key, the key's label from Clavier is added in
 * parentheses.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Welteria.Tools
{
    public class Bulle : ToolTip
    {
        private readonly Control control;
        private readonly string texte;
        private static readonly Dictionnaire<Control, Bulle> bulles = new Dictionnaire<Control, Bulle> ();

        public static int DelaiAvantOuverture	{ get; set; }
        public static int DureeAffichage		{ get; set; }
        public static int DelaiAvantReaffichage	{ get; set; }
        public static bool Actif				{ get; set; }

        private Bulle (Control control, string texte)
			: base()
        {
			this.control = control;
			this.texte = texte;
			SetToolTip(control, texte);
        }
		
		private Bulle (IContainer container)
			: base(container)
		{}
		
		private Bulle()
		{}
	
        /// <summary>
        /// Reads the delays from a fresh ToolTip so the static settings start at the framework
        /// defaults.
        /// </summary>
        static Bulle()
        {
            ToolTip bulleParDefaut = new ToolTip();

            DureeAffichage = bulleParDefaut.AutoPopDelay;
            DelaiAvantOuverture = bulleParDefaut.InitialDelay;
            DelaiAvantReaffichage = bulleParDefaut.ReshowDelay;
            Actif = true;
        }

        private static void Supprimer<T>(T control) where T : Control, IToolsControle
        {
            if (bulles.ContainsKey(control))
			{
                // The old tooltip is deactivated before it is dropped, so it no longer shows on
                // the control once the new one replaces it.
                bulles[control].Active = false;
                bulles.Remove(control);
            }
        }

        public static string GetBulleTexte<T>(T control) where T : Control, IToolsControle
        {
			if (!bulles.ContainsKey(control)) return string.Empty;
            return bulles[control].texte;
        }

        public static void SetBulleText<T>(T control, string texte = "")  where T : Control, IToolsControle
        {
            if (!Actif) return;

            Supprimer(control);
            
            // Empty text means no tooltip at all, except for a Bouton with a hot key, which still
            // gets one for its shortcut.
            if (texte == string.Empty && !(control is Bouton && (control as Bouton).HotKey != Keys.None)) return;
            
            // The text is cut with Avant at "(" and trimmed before the shortcut label is added in
            // parentheses; in design mode the text is left as given.
            if (control is Bouton && (control as Bouton).HotKey != Keys.None && !control.IsInDesignMode())
                texte = texte.Avant("(", true).Trim().Plus(" ", "(" + Clavier.ObtenirLibelleTouche((control as Bouton).HotKey) + ")");
			
            bulles.Add(control, new Bulle(control, texte)
                {
                    InitialDelay = DelaiAvantOuverture,
                    AutoPopDelay = DureeAffichage,
                    ReshowDelay = DelaiAvantReaffichage
                });
            
        }
    }
}
