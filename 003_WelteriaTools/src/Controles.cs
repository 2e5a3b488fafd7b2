/*
 * Groups controls in a Liste<Control> so one assignment sets Visible, Enabled or TextBox ReadOnly
 * on all of them; the static helpers wrap a throwaway group around their arguments. Getters return
 * true only when every member agrees, so an empty group reads as visible, enabled and read-only.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Welteria.Tools
{
	public class Controles: Liste<Control>
	{	
		#region Méthodes statiques
		
		/// <summary>
		/// Active ou bloque les contrôles passés en paramètres
		/// </summary>
		
		public static void RendreActifs (bool enabled, params Control[] controles)
		{
			// The temporary group exists only to reuse the Enabled setter on the given controls.
			new Controles (controles).Enabled = enabled;
		}
		
        /// <summary>
		/// Active les contrôles passés en paramètres
		/// </summary>
		
        public static void Actifs (params Control[] controles)
		{
			new Controles (controles).Enabled = true;
		}

		/// <summary>
		/// Bloque les contrôles passés en paramètres
		/// </summary>
		
		public static void Inactifs (params Control[] controles)
		{
			new Controles (controles).Enabled = false;
		}
		
		/// <summary>
		/// Rend visibles ou cache les contrôles passés en paramètres
		/// </summary>
		/// <param name="visible">Visibilité des éléments</param>
		/// <param name="controles">Contrôles concernés</param>
		
		public static void RendreVisibles (bool visible, params Control[] controles)
		{
			new Controles (controles).Visible = visible;
		}
		
		/// <summary>
		/// Rend visibles les contrôles passés en paramètres
		/// </summary>
		/// <param name="controles">Contrôles concernés</param>
		
		public static void Visibles (params Control[] controles)
		{
			new Controles (controles).Visible = true;
		}

		/// <summary>
		/// Cache les contrôles passés en paramètres
		/// </summary>
		/// <param name="controles">Contrôles concernés</param>
		
		public static void Invisibles (params Control[] controles)
		{
			new Controles (controles).Visible = false;
		}
		
		/// <summary>
		/// Met les zones de texte passées en paramètres en lecture seule ou non
		/// </summary>
		/// <param name="readOnly">Lecture seule</param>
		/// <param name="controles">Contrôles concernés</param>
		
		public static void RendreReadOnly (bool readOnly, params Control[] controles)
		{
			// Only the TextBox controls among the arguments are changed; the others are left as
			// they are.
			new Controles (controles).ReadOnly = readOnly;
		}

        public static void Trim(params Control[] controles)
        {
            // Trims each control's Text, whatever kind of control it is.
            new Controles(controles).Trim();
        }
        #endregion

        #region Propriétés

        /// <summary>
		/// Visibilité de l'ensemble des contrôles
		/// </summary>
		
		public bool Visible
        {
            get
            {
                foreach (Control controle in this)
                {
                    // One hidden control is enough to make the group report itself as hidden.
                    if (!controle.Visible) return false;
                }
                return true;
            }
            set
            {
                foreach (Control controle in this)
                {
                	controle.Visible = value;
                }
            }
		}
        
        public bool Enabled
        {
            get
            {
                foreach (Control controle in this)
                {
                    if (!controle.Enabled) return false;
                }
                return true;
            }
            set
            {
                foreach (Control controle in this)
                {
                	controle.Enabled = value;
                }
            }
        }

        public bool ReadOnly
        {
            get
            {
                foreach (Control controle in this)
                {
                    // Controls that are not TextBox are skipped both ways, so a group with no
                    // TextBox reads as read-only.
                    if (controle is TextBox && !(controle as TextBox).ReadOnly) return false;
                }
                return true;
            }
            set
            {
                foreach (Control controle in this)
                {
                	if (controle is TextBox) (controle as TextBox).ReadOnly = value;
                }
            }
        }

        #endregion
        
        #region Constructeurs

        
        public Controles (params Control[] controls)
		{
			// AddRange ignores a null array, so the group is then simply empty.
			AddRange (controls);
		}
		
		#endregion

		#region Méthodes

		/// <summary>
		/// Execute la fonction Trim() sur chaque Control
		/// </summary>

		public void Trim()
		{
			foreach (Control controle in this)
			{
				// Text is assigned back even when nothing changed, which still raises TextChanged
				// on controls that report a new value.
				controle.Text = controle.Text.Trim();
			}		
		}

		#endregion

        public Control TrouverParNom(string nom)
        {
            foreach (var item in this)
            {
                // Returns the first control whose Name matches exactly, case included, or null
                // when none does.
                if (item.Name == nom) return item;
            }
            return null;
        }
    }
}
