namespace Welteria.Tools
{
	using System.Windows.Forms;

	/// <summary>Cette classe permet de gérer la traduction de l'interface utilisateur.</summary>
	public class TraducteurUtilisateur
	{
		private string _prefixe;
		private Traducteur _traducteur;
		private Control _controle;

		private TraducteurUtilisateur()
		{
			this._traducteur = Traducteur.Instance;
		}

		/// <summary>Créer une instance de la classe.</summary>
		/// <param name="controle">Objet à cibler par rapport au dictionnaire de traduction en cours.</param>
		public TraducteurUtilisateur(Control controle) : this()
		{
			this._prefixe = string.Empty;
			this._controle = controle;
		}

		/// <summary>Créer une instance de la classe.
		/// Il sera possible de ne cibler que ce préfixe pour les textes à traduire.
		/// </summary>
		/// <param name="prefixe">Le préfixe des clés de traduction.</param>
		public TraducteurUtilisateur(string prefixe) : this()
		{
			this._prefixe = prefixe + "..";
		}

		/// <summary>Traduire un texte fixe dans le code.
		/// Le texte doit être independant de l'utilisateur et identifiable par une Key de votre invention.
		/// </summary>
		/// <param name="nom">Le texte original en cours.</param>
		/// <param name="texteOriginal">Le texte à utiliser pour le cas où le dictionnaire de traduction n'aurait
		/// pas la chaîne de caractères recherchée.
		/// </param>
		/// <returns>Une chaîne de caractères traduite.</returns>
		public string Traduire(string nom, string texteOriginal)
		{
			if (this._prefixe == string.Empty) this._prefixe = this._controle.Name.Majuscule() + "..";			
			return this._traducteur.Traduire(this._prefixe + nom, texteOriginal);
		}


		/// <summary>Traduire le contrôle en cours dans le code.</summary>
		public void Traduire()
		{
			if (this._controle == null) return;
			this._traducteur.TraduireControle(this._controle.Name, this._controle);
		}
	}
}
