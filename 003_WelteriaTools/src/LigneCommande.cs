using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Welteria.Tools
{
	/// <summary>
    /// Permet d'analyser la ligne de commande et d'en reconstruire
    /// la chaine. On peut particulariser certaines propriétés
    /// comme "EnParallele", "Config", etc...
	/// </summary>
	public class LigneCommande
	{
		/// <summary>
        /// Valeurs de la ligne de commande.
		/// </summary>
		private readonly  StringDictionary _parametres;

		/// <summary>
        /// Chaine complète.
		/// </summary>
		private String _ligne;

		/// <summary>
        /// Récupère ou définit la ligne de commande.
		/// </summary>
		public String Ligne
		{
			get
			{
				return _ligne;
			}
			set
			{
				_ligne = value;
				PreparerLigneCommande();
			}
		}

		/// <summary>
        /// Récupère la ligne de commande système.
		/// </summary>
        public static String LigneSysteme { get; set; }

        static LigneCommande()
        {
            LigneSysteme = Environment.CommandLine;
        }

		/// <summary>Initialiser un nouvel objet de type <see cref="LigneCommande"/></summary>
		public LigneCommande()
		{
			_parametres = new StringDictionary();
            Ligne = LigneSysteme;
		}

		/// <summary>
        /// Permet d'analyser la ligne de commande et d'en reconstruire
        /// la chaine. On peut particulariser certaines propriétés
        /// comme "EnParallele", "Config", etc... Les valeurs sont stockées
        /// dans une table de hash ou la clé est en majuscule.
		/// </summary>
		private void PreparerLigneCommande()
		{
			const RegexOptions options =
					RegexOptions.IgnoreCase |
					RegexOptions.Compiled;

			// Expression regulière pour valider sur les lignes sont du
			// type : -option val | /option=val | --option:val.
			var regexEngine = new Regex("^-{1,2}|^/|(?<=^(?:-{1,2}|/)[^=:]*)[=:]", options);
			// Autre expression qui permet de sauter les quote de la ligne.
			var trimEngine = new Regex(@"^['""]?(.*?)['""]?$", options);
			String currentParam = null; // On initialise la valeur.

			_parametres.Clear();

			// On sépare la chaine par espace et on parcourt le tableau résultant.
		    var parametres = Ligne.SepareeParEspace();

            foreach (var strRaw in parametres)
			{
				// On sépare par le caractère "=", ":" ou "--".
                string[] parts = regexEngine.Split(strRaw, 3);

				switch (parts.Length)
				{
					// Found a value (for the last parameter found (space separator))
					case 1:
						if (currentParam != null)
						{
							if (!_parametres.ContainsKey(currentParam))
							{
								parts[0] = trimEngine.Replace(parts[0], "$1");
								_parametres.Add(currentParam, parts[0]);
							}
							currentParam = null;
						}
						break;

						// Found a parameter ( => -par )
					case 2:
						if (currentParam != null) // On avait pas trouvé de valeur pour le paramètre courant
						{
							if (!_parametres.ContainsKey(currentParam))
								_parametres.Add(currentParam, String.Empty);
						}
						currentParam = parts[1];
						break;

						// Found both a value and a parameter ( => -par val)
					case 3:
                        // On avait pas trouvé de valeur pour le paramètre courant.
						if (currentParam != null)
						{
							if (!_parametres.ContainsKey(currentParam))
								_parametres.Add(currentParam, String.Empty);
						}

						// On déclare et on ajoute la valeur.
						currentParam = parts[1];
						if (!_parametres.ContainsKey(currentParam))
						{
							parts[2] = trimEngine.Replace(parts[2], "$1");
							_parametres.Add(currentParam, parts[2]);
						}
						currentParam = null;
						break;
				}
			} // fin du parcours.

			// In case a parameter is still waiting
			if (currentParam != null)
			{
				if (!_parametres.ContainsKey(currentParam))
					_parametres.Add(currentParam, String.Empty);
			}
		}

		/// <summary>Remvoie la valeur d'un indice.</summary>
		public String this[String param]
		{
			get
			{
				return !_parametres.ContainsKey(param) ? string.Empty : _parametres[param].Trim(); // Pour sauter les espace à droite et à gauche.
			}
		}

       /// <summary>
        /// Met les valeurs des paramètres dans une liste.
        /// </summary>
		public ListeString VersListe()
		{
			var result = new ListeString();
			foreach (string key in _parametres.Keys)
				result.Add(key + "=[" + _parametres[key] + "]");
			return result;
		}
	}
}
