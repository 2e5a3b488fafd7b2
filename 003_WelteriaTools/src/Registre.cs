/*
 * Reads and writes Windows registry values addressed by a full path whose first segment names a
 * hive. Reading passes the full path straight to Registry.GetValue. Creating keys and writing
 * first split the hive off through ObtenirCleRacine, then create or open the subkey beneath it.
 * Errors from those two calls are rethrown as ToolsException carrying the underlying message.
 */
using System;
using Microsoft.Win32;

namespace Welteria.Tools {
	public class Registre {

		#region Private

		#region Statique

		/// <summary>
		/// Maps the leading hive name to its RegistryKey and rewrites chemin, through ref, to the
		/// remainder below the hive. Callers must therefore pass the path by reference and then use
		/// the shortened value.
		/// </summary>
		private static RegistryKey ObtenirCleRacine(ref string chemin) {

			string cleRacine = chemin.Avant("\\", false).Majuscule();
			chemin = chemin.Apres("\\", false);

			if (cleRacine == "HKEY_CURRENT_USER") {
				return Microsoft.Win32.Registry.CurrentUser;
			}

			if (cleRacine == "HKEY_LOCAL_MACHINE") {
				return Microsoft.Win32.Registry.LocalMachine;
			}

			if (cleRacine == "HKEY_USERS") {
				return Microsoft.Win32.Registry.Users;
			}

			if (cleRacine == "HKEY_CLASSES_ROOT") {
				return Microsoft.Win32.Registry.ClassesRoot;
			}

			if (cleRacine == "HKEY_CURRENT_CONFIG") {
				return Microsoft.Win32.Registry.CurrentConfig;
			}

			// Only the five hive names above are recognised; any other prefix ends here.
			throw new ToolsException("Racine de la clé de registre non trouvée.");
		}

		#endregion

		#endregion

		#region Public

		#region Statique

		/// <summary>
		/// Overload for callers that do not need to know whether a value was found.
		/// </summary>
		public static string Lire(string chemin,string nom) {
			bool ok;
			return Lire(chemin, nom,out ok);
		}

		public static string Lire(string chemin, string nom, out bool ok) {

			object valeur = Microsoft.Win32.Registry.GetValue(chemin, nom, null);

			// GetValue gives null both when the key is absent and when the name is absent under
			// it, so ok cannot tell the two apart; either way the caller gets an empty string,
			// never null.
			ok = valeur != null;

			if (!ok) {
				return string.Empty;
			}

			return valeur.ToString();
		}

		/// <summary>
		/// Crée le répertoire à partir de la clé de registre spécifiée.
		/// </summary>
		/// <param name="chemin">Si le répertoire n'existe pas, il est crée.</param>
		/// <returns>Répertoire de la clé de registre.</returns>
		public static Microsoft.Win32.RegistryKey CreerCle(string chemin) {

			// The key returned below stays open, and the caller is responsible for disposing it.
			RegistryKey cle = Registre.ObtenirCleRacine(ref chemin);

			try {
				return cle.CreateSubKey(chemin);
			} catch (Exception e) {
				throw new ToolsException("Erreur lors de la création de la clé de registre. " + e.Message, e);
			}
		}

		public static void Ecrire(string chemin,string nom,object valeur) {

			RegistryKey cle = Registre.ObtenirCleRacine(ref chemin);

			try {
				// CreateSubKey also opens an existing key, so writing to a new path creates it;
				// the using block closes the subkey right after the single write.
				using (RegistryKey sousCle = cle.CreateSubKey(chemin)) sousCle.SetValue(nom, valeur);
			} catch(Exception e) {
				throw new ToolsException("Erreur lors de l'écriture dans la base de registres. " + e.Message, e);
			}
		}

		#endregion

		#endregion
	}
}
