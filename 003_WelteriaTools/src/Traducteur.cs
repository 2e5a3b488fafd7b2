namespace Welteria.Tools
{
	using System.Windows.Forms;

	/// <summary>Cette classe permet de gérer la traduction de l'interface utilisateur.</summary>
	public class Traducteur
	{
		private static readonly object _instanceLock = new object();
		private static Traducteur _instance;

		/// <summary>Obtient l'instance de sa classe (singleton).</summary>
		public static Traducteur Instance { get { lock (_instanceLock) return _instance ?? (_instance = new Traducteur()); } }

		private Dictionnaire<string, string> Dico;

		/// <summary>Obtient ou définit s'il est actif.
		/// S'il ne l'est pas alors la méhode <see cref="TraduireControle(string,Control)"/> ne traduit rien.
		/// </summary>
		public bool Actif { get; set; }

		private Traducteur()
		{
			this.Dico = new Dictionnaire<string, string>();
		}

		/// <summary>Initialiser la traduction pour une langue donnée.</summary>
		/// <param name="nomFichier">Le nom pleine du fichier de traduction.</param>
		public void InitialiserLangue(string nomFichier)
		{
			this.ViderLangue();

			this.Actif = true;
			var noLigne = 0;

			foreach (var ligneDuFichier in Fichier.LireTout(nomFichier).SepareeParSautDeLigne(false, true))
			{
				noLigne++;
				var ligne = ligneDuFichier.Trim();
				if (ligne.Gauche(1) == ";" || ligne == string.Empty) continue;

				var keyValuePair = ligne.SepareePar("=");
				if (keyValuePair.Length != 2) throw new ToolsException("Erreur dans le fichier de traduction [{0}] ligne {1}".Chaine(nomFichier, noLigne));

				// La Key est toujours mise en majuscule
				this.Dico[keyValuePair[0].Trim().Majuscule()] = keyValuePair[1].Trim();
			}
		}

		/// <summary>Vider le dictionaire de traduction en cours.</summary>
		public void ViderLangue()
		{
			this.Dico.Clear();
			this.Actif = false;
		}

		/// <summary>Traduire tous les controles de l'IHM par rapport au dictionnaire de traduction en cours.</summary>
		/// <param name="nom">Le nom de l'IHM.</param>
		/// <param name="controle">Le controle à traduire.</param>
		public void TraduireControle(string nom, Control controle)
		{
			if (this.Actif == false) return;
			if(controle is Saisie || controle is Combo) return;

			try { controle.Text = this.Traduire(nom + "." + controle.Name, controle.Text); }
			catch { }

			if (controle.Controls != null)
				foreach (Control controleEnfant in controle.Controls)
					this.TraduireControle(nom, controleEnfant);

			if (controle is Table)
				foreach (DataGridViewColumn colonne in (controle as Table).Columns)
					this.TraduireColonne(nom, colonne);
		}

		/// <summary>Traduire une colonne d'une table de l'IHM par rapport au dictionnaire de traduction en cours.</summary>
		/// <param name="nomTable">Le nom de la table.</param>
		/// <param name="colonne">La colonne à traduire.</param>
		public void TraduireColonne(string nomTable, DataGridViewColumn colonne)
		{
			colonne.HeaderText = this.Traduire(nomTable + "." + colonne.Name, colonne.HeaderText);
		}

		/// <summary>Obtenir un texte traduit depuis le dictionnaire de traduction en cours.</summary>
		/// <param name="nom">La Key à rechercher.</param>
		/// <param name="texteOriginal">Le texte renvoyé s'il n'y a pas de traduction disponible.</param>
		/// <returns>Un texte traduit si disponible ou <c>texteOriginal</c> sinon.</returns>
		public string Traduire(string nom, string texteOriginal)
		{
			nom = nom.Majuscule();

			if (this.Dico.ContainsKey(nom))
			{
				var texteTraduit = this.Dico[nom];
				if (texteTraduit != string.Empty) return texteTraduit.Replace("~", "\r\n");
			}

			return texteOriginal;
		}
	}
}
