namespace Welteria.Tools
{
	using System;
	using System.Diagnostics;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>Classe utilitaire de gestion des traces.</summary>
	public static class Trc
	{
		/// <summary>Le préfixe des noms de fichiers de trace.</summary>
		public const string PrefixeFichierTrc = "_trc_";

		private static bool _aucuneEcritureDepuisLancement = true;

		/* --- Constructeurs ----------------------------------------------------------- */

		static Trc()
		{
			Trc.RepTrc = Projet.Chemin;
			Trc.FichierTrc = string.Format("{0}{1}.txt", PrefixeFichierTrc, Projet.Nom.Minuscule());
		}

		/* --- Propriétés -------------------------------------------------------------- */

		/// <summary>Obtient ou définit le répertoire de destination des traces.</summary>
		public static string RepTrc { get; set; }

		/// <summary>Obtient ou définit le fichier de trace des champs et propriétés.</summary>
		public static string FichierTrc { get; set; }

		/* --- Méthodes ---------------------------------------------------------------- */

		/// <summary>Arrêter l'exécution du code pour analyse.</summary>
		/// <param name="condition">Une condition d'arrêt de l'exécution du code.</param>
		public static void Break(bool condition = true)
		{
			if (condition) Debugger.Break();
		}

		/// <summary>Parcourir une ou plusieurs valeurs en mode test (aucune sortie n'est produite).</summary>
		/// <param name="objets">Une ou plusieurs valeurs.</param>
		public static void Output(params object[] objets)
		{
			if (Projet.EnModeTest == false) return;

			var dateHeure = DateHeure.Maintenant;

			foreach (var e in objets)
			{
			}
		}

		/// <summary>Ecrire un texte à la fin du fichier de trace.
		/// <para>Voir :<code>
		/// Trc.EcrireFichier("Un and de traites =", traites.Count()) ;
		/// 				
		/// // Trace dans le fichier Projet.FichierTrc :
		/// // 	_trc_projet.txt
		/// wwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwww
		/// 25/07/2011 20:31:57 Un and de traites = 365
		/// 25/07/2011 20:32:00 Un and de traites = 365
		/// 25/07/2011 20:32:00 Un and de traites = 365
		/// 25/07/2011 20:32:18 Un and de traites = 365
		/// </code></para></summary>
		/// <param name="texte">Le texte à écrire dans le fichier de trace.</param>
		public static void EcrireFichier(string texte)
		{
			if (Projet.EnModeTest == false) return;

			if (_aucuneEcritureDepuisLancement)
			{
				_aucuneEcritureDepuisLancement = false;
				texte = "---[NOUVELLE SESSION]{0}{1}{2} {3}".Chaine('-'.Repeter(60), "\r\n", DateHeure.Maintenant, texte);
			}

			Fichier.Ecrire(RepTrc + FichierTrc, "{0} {1}{2}".Chaine(DateHeure.Maintenant, texte, "\r\n"));
		}

		/// <summary>Ecrire un texte dans un nouveau fichier de trace.
		/// <para>Voir :<code>
		/// Trc.EcrireToutFichier("Champs.trc.txt", champs.ToStringCsv());
		/// 				
		/// // Trace dans le fichier "champs.trc.txt"
		/// // 	Nom;Description;ClauseWhere;CleRef...
		/// // 	The_Name;la prop...;1=1;The_RowId...
		/// </code></para>
		/// </summary>
		/// <param name="nomFichier">Le nom du fichier de trace.</param>
		/// <param name="contenu">Le texte à écrire dans le fichier de trace.</param>
		public static void EcrireToutFichier(string nomFichier, string contenu)
		{
			if (Projet.EnModeTest == false) return;
			Fichier.EcrireTout(RepTrc + PrefixeFichierTrc + nomFichier, contenu);
		}

		/// <summary>Ecrire un tableau d'octets dans un nouveau fichier de trace.
		/// <para>Voir :<code>
		/// var octets = Fichier.Lire(@"C:\images.jpg");
		/// Trc.EcrireToutBinaireFichier("Fichiers.trc.jpg", octets);
		/// 				
		/// // Trace dans le fichier "Fichiers.trc.jpg"
		/// // 	paysage sympa par exemple
		/// </code></para>
		/// </summary>
		/// <param name="nomFichier">Le nom du fichier de trace.</param>
		/// <param name="octets">Le tableau d'octets à écrire dans le fichier de trace.</param>
		public static void EcrireToutBinaireFichier(string nomFichier, byte[] octets)
		{
			if (Projet.EnModeTest == false) return;
			Fichier.EcrireToutBinaire(RepTrc + PrefixeFichierTrc + nomFichier, octets);
		}

		/// <summary>Obtenir une copie de la pile avec des filtres optionnels.</summary>
		/// <param name="e">Pile provenant d'une exception ou d'un appel en direct.</param>
		/// <param name="nbSauteFrames">
		/// <para>0: inclure tous les frames.</para>
		/// <para>1: exclure cette fonction.</para>
		/// <para>2: exclure les deux dernières fonctions.</para></param>
		/// <param name="nbMaxFrames">Le nombre maximum de frames à considérer.</param>
		/// <returns>Un chaîne de caractères avec l'ensemble des frames et noms de méthodes.</returns>
		public static string ObtenirPile(Exception e = null, int nbSauteFrames = 0, int nbMaxFrames = 9999)
		{
			var trace = (e == null) ? new StackTrace(true) : new StackTrace(e, true);
			var sb = new StringBuilder();
			var frames = trace.GetFrames();
			nbMaxFrames += nbSauteFrames;

			for (var i = 1 + nbSauteFrames; i < frames.Length; i++)
			{
				if (i > nbMaxFrames) break;

				var frame = frames[i];
				var methode = frame.GetMethod().ToString();
				if (methode.Droite(6) == "Main()") break;

				var nomFichier = frame.GetFileName();
				nomFichier = nomFichier == null ? string.Empty : Fichier.ObtenirNomSeul(nomFichier) + ":" + frame.GetFileLineNumber() + "," + frame.GetFileColumnNumber() + " ";

				sb.Append("\r\n" + nomFichier + frame.GetMethod());
			}

			return sb.ToString().Partie(2);
		}
	}
}
