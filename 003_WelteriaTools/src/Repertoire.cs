/*
 * Wraps a directory path with helpers for finding its parent, listing files, and checking,
 * creating or deleting the directory. Each instance method forwards Chemin to the static method of
 * the same name. The constructor runs Completer so the stored path ends with a backslash. Parent
 * uses Decompleter to drop that trailing separator before asking for the parent, then applies
 * Completer to the result.
 */
using System;
using System.IO;
using System.Runtime.Remoting;

namespace Welteria.Tools {
	public class Repertoire {

		#region public

		#region Instance

		public string Chemin { get; set; }

		public string Disque {
			get {
				return Directory.GetDirectoryRoot(Chemin);
			}
		}

		#region Constructeurs

		public Repertoire(string nom) {
			Chemin = nom;
			// Chemin must be assigned first because the instance Completer reads Chemin rather
			// than taking an argument.
			Chemin = this.Completer();
		}
		#endregion

		#region Méthodes

		public string Parent() {
			return Repertoire.Parent(Chemin);
		}

		public string Completer() {
			return Repertoire.Completer(Chemin);
		}

		public string Decompleter() {
			return Repertoire.Decompleter(Chemin);
		}

		public string[] RecupererFichiers(string masque, bool avecSousRepertoires = true) {
			return Repertoire.RecupererFichiers(Chemin, masque, avecSousRepertoires);
		}

		public string[] RecupererTousFichiers(bool avecSousRepertoires = true) {
			return Repertoire.RecupererTousFichiers(Chemin, avecSousRepertoires);
		}

		public bool Existe() {
			return Repertoire.Existe(Chemin);
		}

		public void Creer() {
			Repertoire.Creer(Chemin);
		}

		public void Supprimer(bool supprimerSousRepertoires) {
			Repertoire.Supprimer(Chemin, supprimerSousRepertoires);
		}
		#endregion

		#endregion

		#region Statique

		public static string Parent(string chemin) {
			// The trailing separator is removed first because Directory.GetParent on "C:\a\b\"
			// returns C:\a\b itself; on "C:\a\b" it returns C:\a, which Completer then turns into
			// "C:\a\".
			return Repertoire.Completer(Directory.GetParent(Repertoire.Decompleter(chemin)).FullName);
		}

		public static string Completer(string chemin) {
			// Appends a backslash unless Droite(1) already yields one, so calling it twice gives
			// the same result.
			if (chemin.Droite(1) != "\\") {
				return chemin + "\\";
			}
			return chemin;
		}

		public static string Decompleter(string chemin) {
			if (chemin.Droite(1) != "\\") {
				return chemin;
			}
			// The path is cut to Length - 1 only when Droite(1) yields a backslash; any other path
			// is returned unchanged.
			return chemin.Gauche(chemin.Length - 1);
		}

		public static string[] RecupererFichiers(string chemin, string masque, bool avecSousRepertoires=true) {
			// A missing directory gives an empty array instead of the DirectoryNotFoundException
			// that GetFiles would throw.
			if (!Directory.Exists(chemin)) {
				return new string[] { };
			}
			return Directory.GetFiles(chemin, masque, avecSousRepertoires ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
		}

		public static string[] RecupererTousFichiers(string chemin, bool avecSousRepertoires = true) {
			// In .NET the pattern *.* also matches files that have no extension, so every file is
			// returned.
			return Repertoire.RecupererFichiers(chemin,"*.*",avecSousRepertoires);
		}

		public static bool Existe(string chemin) {
			return Directory.Exists(chemin);
		}

		public static void Creer(string chemin) {
			// Checking first makes repeated calls harmless, although CreateDirectory would also
			// accept an existing directory.
			if (!Repertoire.Existe(chemin)) {
				Directory.CreateDirectory(chemin);
			}
		}

		public static void Supprimer(string chemin, bool supprimerSousRepertoires) {
			if (Repertoire.Existe(chemin)) {
				// With supprimerSousRepertoires false, Directory.Delete throws IOException when
				// the directory still holds files or subdirectories.
				Directory.Delete(chemin,supprimerSousRepertoires);
			}
		}

		public static Repertoire GetRepertoireStandard(Environment.SpecialFolder specialFolder) {
			// The special folder path is passed through the constructor, so it too gets a trailing
			// backslash.
			return new Welteria.Tools.Repertoire(Environment.GetFolderPath(specialFolder));
		}

		#endregion

		#endregion
	}
}
