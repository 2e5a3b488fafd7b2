using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace Welteria.Tools
{
    /// <summary>
    /// Type d'une colonne à l'intérieur d'une table
    /// </summary>
    public class Colonne : DataGridViewColumn
    {
    }

    /// <summary>
    /// Type de colonne "texte"
    /// </summary>
    public class ColonneTexte : DataGridViewTextBoxColumn
    {
        /// <summary>
        /// Valeur de la ligne sélectionné
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Value
        {
            get { try {
                int index = (DataGridView as Table).SelectedIndex;
                return (0 <= index && index < DataGridView.Rows.Count) ? Convert.ToString(DataGridView.Rows[index].Cells[this.Index].Value) : string.Empty;
                } catch { return string.Empty; } }
            set { try { DataGridView.Rows[(DataGridView as Table).SelectedIndex].Cells[this.Index].Value = value; } catch { } }
        }
    }

    /// <summary>
    /// Type de colonne "date avec uniquement la date, pas l'heure"
    /// </summary>
    public class ColonneDate : ColonneTexte
    {
        /// <summary>
        /// Constructeur de la colonne date
        /// </summary>
        public ColonneDate()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialisation de la colonne date
        /// </summary>
        private void InitializeComponent()
        {
            this.DefaultCellStyle = new DataGridViewCellStyle()
            {
                Format = "dd/MM/yyyy",
                NullValue = string.Empty,
                Alignment = DataGridViewContentAlignment.MiddleCenter
            };
        }
    }

    /// <summary>
    /// Type de colonne "Nombre décimal"
    /// </summary>
    public class ColonneDecimal : DataGridViewTextBoxColumn
    {
        /// <summary>
        /// Valeur décimale de la colonne pour la ligne sélectionnée
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal Value
        {
            get { try { return (decimal)DataGridView.Rows[(DataGridView as Table).SelectedIndex].Cells[this.Index].Value; } catch { return 0; } }
            set { try { DataGridView.Rows[(DataGridView as Table).SelectedIndex].Cells[this.Index].Value = value; } catch { } }
        }

        /// <summary>
        /// True s'il on indique une chaine vide si la valeur est égale à zero
        /// </summary>
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Apparence")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool VideSiZero
        {
            get;
            set;
        }

        /// <summary>
        /// Constructeur de la colonne "Nombre décimal"
        /// </summary>
        public ColonneDecimal()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialisation de la colonne "Nombre décimal"
        /// </summary>
        private void InitializeComponent()
        {
            this.DefaultCellStyle = new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleRight
            };
            this.VideSiZero = true;
        }
    }

    /// <summary>
    /// Type de colonne "Heure"
    /// </summary>
    public class ColonneHeure : ColonneTexte
    {
        /// <summary>
        /// Constructeur de la colonne "Heure"
        /// </summary>
        public ColonneHeure()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialisation de la colonne "Heure"
        /// </summary>
        private void InitializeComponent()
        {
            this.DefaultCellStyle = new DataGridViewCellStyle()
            {
                Format = "T",
                NullValue = string.Empty,
                Alignment = DataGridViewContentAlignment.MiddleCenter
            };
        }
    }

    /// <summary>
    /// Type de colonne "image"
    /// </summary>
    public class ColonneImage : DataGridViewImageColumn
    {
        /// <summary>
        /// Constructeur de la colonne "image"
        /// </summary>
        public ColonneImage()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initialisation de la colonne
        /// </summary>
        private void InitializeComponent()
        {
            this.DefaultCellStyle = new DataGridViewCellStyle()
            {
                //On met null car, il ne sait pas tout seul que c'est un Image et il ne sait pas le convertir.
                NullValue = null
            };
        }
    }

    /// <summary>
    /// Type de colonne "inverrupteur"
    /// </summary>
    public class ColonneInterrupteur : DataGridViewCheckBoxColumn
    {
        /// <summary>
        /// Valeur Checked de la colonne
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)] //il faut que le casting de colonne fonctionne
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Checked
        {
            get
            {
                DataGridViewCheckBoxCell cellule = this.DataGridView.CurrentRow.Cells[this.Index] as DataGridViewCheckBoxCell;
                return Equals(cellule.Value, cellule.TrueValue ?? true) ? true : false;
            }
            set
            {
                DataGridViewCheckBoxCell cellule = this.DataGridView.CurrentRow.Cells[this.Index] as DataGridViewCheckBoxCell;
                cellule.Value = value;
            }
        }
    }

    /// <summary>
    /// Type de colonne "Numerique"
    /// </summary>
    public class ColonneNumerique : ColonneTexte
    {
        /// <summary>
        /// Valeur entière de la colonne pour la ligne sélectionnée
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new int Value
        {
            get { try {
                int index = (DataGridView as Table).SelectedIndex;
                return (0 <= index && index < DataGridView.Rows.Count) ? (int)DataGridView.Rows[index].Cells[this.Index].Value : 0;
                } catch { return 0; } }
            set { try { DataGridView.Rows[(DataGridView as Table).SelectedIndex].Cells[this.Index].Value = value; } catch { } }
        }

        /// <summary>
        /// True s'il on indique une chaine vide si la valeur est égale à zero
        /// </summary>
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Apparence")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool VideSiZero { get; set; }

        /// <summary>
        /// Constructeur de la colonne "Numerique"
        /// </summary>
        public ColonneNumerique()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialisation de la colonne "Numerique"
        /// </summary>
        private void InitializeComponent()
        {
            this.DefaultCellStyle = new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleRight
            };
            
            this.VideSiZero = true;
        }
    }
}
