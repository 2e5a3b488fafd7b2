/*
 * Groups Selecteur radio buttons under a title label and exposes which one is checked as a 1-based
 * position. Valeur and the indexer number only the Selecteur children, in Controls order. Other
 * children, including the title label, are skipped. Text, Font and ForeColor are read from the
 * label and written to both the label and the panel.
 */
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Welteria.Tools
    {
    /// <summary>Sélecteurs dans un RadioGroup.</summary>
	[Designer(typeof (SelecteursDesigner))]
    public class Selecteurs : Panneau
        {
        /// <summary>Indice du bouton radio a sélectionner.</summary>
        public int Valeur
            {
            // Positions count Selecteur children only, starting at 1. For children [label, A, B
            // (checked)], A gets 1 and B gets 2, so the result is 2.
            get
                {
                var IndiceCourant = 0;

                // Boucler sur chaque contrôle de la collection
                foreach (Control Cntrle in Controls)
                    {
                    var Bouton = Cntrle as Selecteur;
                    if (Bouton == null)
                        continue;

                    ++IndiceCourant;
                    if (!Bouton.Checked)
                        continue;
                    return IndiceCourant;
                    }

                // Returns 0 when there is no Selecteur child or none of them is checked.
                return 0;
                }
            set
                {
                var Indice = value;
                var IndiceCourant = 0;

                // Boucler sur chaque contrôle de la collection
                foreach (Control Cntrle in Controls)
                    {
                    var Bouton = Cntrle as Selecteur;
                    if (Bouton == null)
                        continue;

                    ++IndiceCourant;
                    // Each Selecteur is set, so exactly the one at the requested position ends up
                    // checked. A value of 0, a negative value or a value past the last Selecteur
                    // unchecks all of them.
                    Bouton.Checked = IndiceCourant == Indice;
                    }
                }
            }

        /// <summary>Intitulé unique de regroupement.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new string Text
            {
            get { return _libelle.Text; }
            // Writes the label and the base control together so both keep the same value; the
            // getter reads only the label.
            set { base.Text = _libelle.Text = value; }
            }

        /// <summary>Police d'écriture.</summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		 public new Font Font 
			{
            get { return _libelle.Font; }
            set { base.Font = _libelle.Font = value; }
			}  

        /// <summary>Couleur du texte.</summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		 public new Color ForeColor 
			{
            get { return _libelle.ForeColor; }
            set { base.ForeColor = _libelle.ForeColor = value; }
			}   

        /// <summary>Retourne le Sélecteur à l'indice donné, null s'il n'existe pas.</summary>
        public Selecteur this[int index]
            {
            get
                {
                // Uses the same 1-based numbering as Valeur. An index below 1 returns null, and
                // ElementAtOrDefault also returns null past the last Selecteur.
                return index < 1 ? null : Controls.OfType<Selecteur>().ElementAtOrDefault(index - 1);
                }
            }

        /// <summary>Constructeur.</summary>
        public Selecteurs()
            {
            InitializeComponent();

            // Libellé titre intitulé général.
            _libelle = new Libelle { AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Left, TextAlign = ContentAlignment.MiddleLeft, Location = new Point(-3, 0) };
            // The label becomes a child of the panel, but it is not a Selecteur, so it never
            // shifts the numbering.
            Controls.Add(_libelle);
            }

        /// <summary>Initialise le contrôle.</summary>
        private void InitializeComponent()
            {
            }

        #region Déclarations privées
        /// <summary>
        /// Created once in the constructor; the Text, Font and ForeColor getters depend on it.
        /// </summary>
        private readonly Libelle _libelle;
        #endregion
        }


	/// <summary>Gère la taille des contrôles pour la sélecteurs.</summary>
	public class SelecteursDesigner : ParentControlDesigner
		{

		#region Méthodes surchargées
        /// <summary>Constructeur.</summary>
        public SelecteursDesigner()
			{
			}
		#endregion
		#region Propriétés surchargées
		#endregion
		}
    }
