/*
 * Turns CSV text into rows of strings and back, and maps those rows onto typed records, key/value
 * records and objects. Parser fills Cles, Enregs and _nbDonnees. Donnees, DbEnreg and
 * DbEnregistrement then read from those, so Parser must run first. DbEnregistrement also needs
 * field descriptors, which either DbChamps overload builds from the keys and caches in _dbChamps.
 * DbEnregistrements caches its own result, and Parser resets neither cache. The static writer
 * methods produce the text that Parser, DbChamps() and the *DepuisCsv readers take back in, partly
 * through the static separator and quote settings at the bottom.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Welteria.Tools.Db.Collection;

namespace Welteria.Tools.Db.Generique {
	public class CsvParseur {
		#region Champs privés
		/// <summary>
		/// Column count of the first parsed line. Every later line must have exactly this many
		/// fields, and DbEnreg and DbEnregistrement read this many columns.
		/// </summary>
		private int     _nbDonnees;
		/// <summary>
		/// One descriptor per key, built by whichever DbChamps overload runs first. Once set, both
		/// overloads return it as is.
		/// </summary>
		private DbChamp[]        _dbChamps;
		/// <summary>
		/// Result of DbEnregistrements, kept after the first call and returned unchanged
		/// afterwards.
		/// </summary>
		private DbEnregistrement[] _dbEnregistrements;
		#endregion

		#region Propriétés
		/// <summary>
		/// Header fields from the first line when Parser runs with avecCles. Parser replaces this
		/// object with the parsed line, then upper-cases each key.
		/// </summary>
		public CsvLigne Cles;
		/// <summary>
		/// Data lines in text order, each holding _nbDonnees fields.
		/// </summary>
		public CsvLignes Enregs;
		/// <summary>
		/// Text exactly as passed to Parser, before any closing line break is appended.
		/// </summary>
		public string Csv;
		#endregion

		#region Méthodes publiques
		public CsvParseur() {
			Cles = new CsvLigne();
			Enregs = new CsvLignes();
		}

		/// <summary>
		/// Any failure of the index lookup, such as an out-of-range indice, becomes a generic
		/// exception, and the original one is not kept.
		/// </summary>
		public CsvLigne Donnees(int indice) {
			try {
				return Enregs[indice];
			}
			catch {
				throw new Exception("Impossible d'obtenir les données de l'enregistrement CSV");
			}
		}

		/// <summary>
		/// Pairs Cles[i] with the line's field i for the first _nbDonnees columns, so it needs a
		/// parse done with keys. Values stay strings: keys A,B and line x,5 give A→"x", B→"5".
		/// </summary>
		public DbEnreg DbEnreg(int indice) {
			try {
				CsvLigne l = Enregs[indice];
				DbEnreg d = new DbEnreg();
				for (int i = 0; i < _nbDonnees; i++) {
					d.Add(Cles[i], l[i]);
				}
				return d;
			}
			catch {
				throw new Exception("Impossible d'obtenir l'enregistrement CSV");
			}
		}

		/// <summary>
		/// One DbEnreg per line in Enregs order. The first line that fails aborts the whole call
		/// with DbEnreg's exception.
		/// </summary>
		public DbEnreg[] DbEnregs() {
			DbEnreg[] ds = new DbEnreg[Enregs.Count];
			for (int i = 0; i < Enregs.Count; i++) {
				ds[i] = DbEnreg(i);
			}
			return ds;
		}

		/// <summary>
		/// Converts each field string by the Type of the matching _dbChamps entry, so DbChamps must
		/// have run. For numeric types an empty string becomes 0, and for date and time types it
		/// becomes DBNull.Value. Every conversion error is rethrown with its message appended.
		/// </summary>
		public DbEnregistrement DbEnregistrement(int indice, bool dateEnChaine = true) {
			CsvLigne l = Enregs[indice];
			DbEnregistrement e = new DbEnregistrement(_nbDonnees);
			try {
				for (int i = 0; i < _nbDonnees; i++) {
					Type t = _dbChamps[i].Type;
					string v = l[i];
					// A descriptor with no Type keeps the raw text.
					if (t == null) { e.valeurs[i] = v; continue; }
					 if (t == typeof(string)) { e.valeurs[i] = v; continue; }
					 // Int16 and Int64 go through Convert, Int32 and Decimal through the ToInteger
					 // and ToDecimal extensions.
					 if (t == typeof(Int16)) { e.valeurs[i] = (v == String.Empty) ? (short)0 : Convert.ToInt16(v); continue; }
					 if (t == typeof(Int32)) { e.valeurs[i] = (v == String.Empty) ? 0 : v.ToInteger(); continue; }
					 if (t == typeof(Int64)) { e.valeurs[i] = (v == String.Empty) ? 0 : Convert.ToInt64(v); continue; }
					 if (t == typeof(Decimal)) { e.valeurs[i] = (v == String.Empty) ? 0 : v.ToDecimal(); continue; }
					 // The zero date "0000-00-00" is treated like an empty field. This Date branch
					 // is reached only through descriptors from the Type overload, because
					 // DbChamps() maps DATE to DateTime.
					 if (t == typeof(Date) || t == typeof(Date?)) {
						if (v == String.Empty || v == "0000-00-00") {
							e.valeurs[i] = DBNull.Value;
						}
						else {
							e.valeurs[i] = Date.ParseExact(v, "yyyy-MM-dd");
						}
						continue;
					}
					// All-zero date or time forms count as missing. A 10-character value is read
					// as yyyy-MM-dd, and any other length must match yyyy-MM-dd HH:mm:ss exactly
					// in the invariant culture.
					if (t == typeof(DateTime) || t == typeof(DateTime?)) {
						if (v == String.Empty || v == "0000-00-00" || v == "0000-00-00 00:00:00" || v == "00:00:00") {
							e.valeurs[i] = DBNull.Value;
						}
						else if (v.Length == 10) {
							e.valeurs[i] = DateTime.ParseExact(v, "yyyy-MM-dd", CultureInfo.InvariantCulture);
						}
						else {
							e.valeurs[i] = DateTime.ParseExact(v, @"yyyy-MM-dd HH\:mm\:ss", CultureInfo.InvariantCulture);
						}
						continue;
					}
					// Only the exact hh:mm:ss form is accepted, so a value that carries a day part
					// fails and is reported by the catch below.
					if (t == typeof(TimeSpan)) {
						if (v == String.Empty) {
							e.valeurs[i] = DBNull.Value;
						}
						else {
							e.valeurs[i] = TimeSpan.ParseExact(v, @"hh\:mm\:ss", CultureInfo.InvariantCulture);
						}
						continue;
					}
					if (t == typeof(Byte[])) { e.valeurs[i] = v.FromBase64(); continue; }
					// Enum columns are stored as their integer, not as a value of the enum type.
					if (t.IsEnum) { e.valeurs[i] = v.ToInteger(); continue; }
					e.valeurs[i] = v;
				}
				return e;
			}
			catch(Exception ex) {
				throw new Exception(Formateur.Chaine("Impossible d'obtenir l'enregistrement CSV{0}{1}", "\r\n", ex.Message));
			}
		}

		/// <summary>
		/// When no descriptor is cached yet, it builds them from "NAME:TYPE" keys, so
		/// DbChamps(Type) must be called first to use property-based types instead.
		/// </summary>
		public DbEnregistrement[] DbEnregistrements() {
			if (_dbEnregistrements != null) return _dbEnregistrements;
			if (_dbChamps == null) DbChamps();
			_dbEnregistrements = new DbEnregistrement[Enregs.Count];
			for (int i = 0; i < Enregs.Count; i++) {
				_dbEnregistrements[i] = DbEnregistrement(i);
			}
			return _dbEnregistrements;
		}

		/// <summary>
		/// Looks up each key as a public instance property, ignoring case. A name with no match
		/// gives a null property rather than an exception. With lanceException false, a key whose
		/// lookup throws leaves its slot null.
		/// </summary>
		public DbChamp[] DbChamps(Type type, bool lanceException = true) {
			if (_dbChamps != null) return _dbChamps;
			_dbChamps = new DbChamp[Cles.Count];
			PropertyInfo pInfo;
			for (int i = 0; i < Cles.Count; i++) {
				string cle = Cles[i];
				try {
					pInfo = type.GetProperty(cle, BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance);
				}
				catch {
					if (lanceException) throw;
					continue;
				}
				_dbChamps[i] = new DbChamp(cle, pInfo);
			}
			return _dbChamps;
		}
		/// <summary>
		/// Each key must split into exactly two parts on ":", or the whole call throws. The type
		/// part is matched against upper-case SQL names, which Parser's upper-casing of keys
		/// guarantees. For example "PRIX:DECIMAL" gives Decimal, "D:TIMESTAMP" gives DateTime, and
		/// an unknown name gives string.
		/// </summary>
		public DbChamp[] DbChamps() {
			if (_dbChamps != null) return _dbChamps;
			_dbChamps = new DbChamp[Cles.Count];
			string[] cleSepare;
			string nType;
			for (int i = 0; i < Cles.Count; i++) {
				cleSepare = Cles[i].SepareePar(":");
				if (cleSepare.Length != 2) throw new Exception("Clé mal formatée");
				string nom = cleSepare[0];
				nType = cleSepare[1];
				switch(nType) {
					case "CHAR":
					case "VARCHAR":
						_dbChamps[i] = new DbChamp(nom, typeof(string), nType);
						break;
					case "SMALLINT":
						_dbChamps[i] = new DbChamp(nom, typeof(Int16), nType);
						break;
					case "INTEGER":
						_dbChamps[i] = new DbChamp(nom, typeof(Int32), nType);
						break;
					case "BIGINT":
						_dbChamps[i] = new DbChamp(nom, typeof(Int64), nType);
						break;
					case "NUMERIC":
					case "DECIMAL":
					case "FLOAT":
					case "DOUBLE PRECISION":
						_dbChamps[i] = new DbChamp(nom, typeof(Decimal), nType);
						break;
					case "DATE":
					case "TIMESTAMP":
						_dbChamps[i] = new DbChamp(nom, typeof(DateTime), nType);
						break;
					case "TIME":
						_dbChamps[i] = new DbChamp(nom, typeof(TimeSpan), nType);
						break;
					case "BLOB":
						_dbChamps[i] = new DbChamp(nom, typeof(Byte[]), nType);
						break;
					case "BLOB SUB_TYPE 1":
						_dbChamps[i] = new DbChamp(nom, typeof(string), nType);
						break;
					default:
						_dbChamps[i] = new DbChamp(nom, typeof(string), nType);
						break;
				}
			}
			return _dbChamps;
		}

		/// <summary>
		/// Always throws. The character index is capped at the text length. The position within the
		/// line is iCaracDansCsv - iCaracDansEnreg + 1, so an error reported at character 14 of a
		/// line that begins at index 10 shows position 5.
		/// </summary>
		public void ParseException(int nbCaracCsv, int iCaracDansCsv, int iCaracDansEnreg, int indiceEnreg, string msg) {
			throw new Exception(Formateur.Chaine("Caractère {0}/{1}, enregistrement {2}, position {3}, {4}",
				Math.Min(iCaracDansCsv, nbCaracCsv), nbCaracCsv, indiceEnreg, iCaracDansCsv - iCaracDansEnreg + 1, msg));
		}
		/// <summary>
		/// Reads the text one line at a time and each line one field at a time. The first line
		/// fixes the field count and becomes Cles (or the first entry of Enregs when avecCles is
		/// false). Each later line must match that count. Empty text leaves no keys and no lines.
		/// </summary>
		public virtual void Parser(string csv, bool avecCles = true, char separChamps = ',', char encadrementChamps = '"') {
			Csv = csv;
			// Initialisations
			_nbDonnees = 0;
			Cles.Clear();
			Enregs.Clear();
			if (csv.Length < 1) {
				return;
			}
			// A CRLF is appended when the last character fails the Dans check against '\n' and
			// '\r'. Without it, the last line would end like an unterminated one instead of
			// through the line-break path.
			if (!csv[csv.Length - 1].Dans('\n','\r')) {
				csv += "\r\n";
			}
			int nbCarac = csv.Length;
			int iCarac = 0;
			int iEnreg = 0;
			char caractere;
			bool fini = false;
			bool premierEnreg = true;
			while(!fini) {
				CsvLigne ligne = new CsvLigne();
				bool finDEnreg = false;
				// Start index of the current line, used only to compute the position in error
				// messages.
				int iEnregDebut = iCarac;
				iEnreg++;
				while(true) {
					bool dansChampEncadre;
					// A field counts as quoted only when its very first character is the quote
					// character.
					if (csv[iCarac] == encadrementChamps) {
						dansChampEncadre = true;
						iCarac++;
					}
					else {
						dansChampEncadre = false;
					}
					StringBuilder donnee = new StringBuilder();
					while (iCarac < nbCarac) { 
						caractere = csv[iCarac];
						// An unquoted CR or LF ends the line, and CR followed by LF is consumed as
						// one break. Inside quotes, line breaks become part of the value.
						if ((caractere == '\r' || caractere == '\n') && !dansChampEncadre) {
							if (csv[iCarac] == '\r' && iCarac + 1 < nbCarac && csv[iCarac + 1] == '\n') iCarac++;
							finDEnreg = true;
							iCarac++;
							break;
						}
						if (caractere == encadrementChamps) {
							if (!dansChampEncadre) {
								ParseException(nbCarac, iCarac + 1, iEnregDebut, iEnreg, "caractère d'encadrement de champ inattendu");
							}
							// Inside quotes, a doubled quote stands for one literal quote, so
							// "a""b" yields a"b.
							if (iCarac + 1 < nbCarac && csv[iCarac + 1] == encadrementChamps) {
								donnee.Append(encadrementChamps);
								iCarac += 2;
								continue;
							}
							// A single quote closes the quoted part. Characters that follow it up
							// to the separator are still appended, so "ab"c yields abc.
							dansChampEncadre = false;
							iCarac++;
							continue;
						}
						// The separator is left unconsumed here. The outer loop steps over it
						// after the field is stored.
						if(caractere == separChamps && !dansChampEncadre) {
							break;
						}
						donnee.Append(csv[iCarac]);
						iCarac++;
					}
					ligne.Add(donnee.ToString());
					// The text ends when at most one character is left. With "a\r\n" (length 3),
					// the line ends with iCarac at 3, and 4 >= 3 stops parsing. One extra blank
					// line at the end is therefore ignored.
					fini = (iCarac + 1 >= nbCarac);
					if (finDEnreg || fini) {
						// Pour le premier enreg on récupère nbDonees
						if (premierEnreg) {
							_nbDonnees = ligne.Count;
							if (avecCles) {
								Cles = ligne;
							}
							else {
								Enregs.Add(ligne);
							}
							premierEnreg = false;
							break;
						}
						else {
							// Every line after the first must have as many fields as the first
							// line, or parsing stops with an exception.
							if (ligne.Count != _nbDonnees) {
								ParseException(nbCarac, iCarac + 1, iEnregDebut, iEnreg, "nombre de données incorrect dans l'enregistrement");
							}
							Enregs.Add(ligne);
							break;
						}
						
					}
					else {
						if (csv[iCarac] != separChamps) {
							ParseException(nbCarac, iCarac + 1, iEnregDebut, iEnreg,
								(_nbDonnees > 0 && ligne.Count < _nbDonnees) ? "séparateur de champ attendu" : "fin d'enregistrement attendue");
						}
						iCarac++;
					}
				}
			}
			// Mise majuscule des clés
			for (int i = 0; i < Cles.Count; i++) {
				// Keys are upper-cased, so DbChamps() type names and the suffix tests in
				// DbEnregDepuisCsv see upper case. Without keys, Cles is empty and nothing
				// changes.
				Cles[i] = Cles[i].Majuscule();
			}
		}
		#endregion

		#region Méthodes statiques privées

		#region EncadrerSiNecessaire
		/// <summary>
		/// Text containing the quote character is wrapped and its quotes are doubled, so a"b
		/// becomes "a""b". Text with a space, CR, LF or the separator is wrapped as is. Anything
		/// else is returned unchanged. Both characters come from the static settings.
		/// </summary>
		private static string EncadrerSiNecessaire(string chaine) {
			if (chaine.Contains(CsvParseur.EncadrementChamps)) return CsvParseur.EncadrementChamps + chaine.Replace(CsvParseur.EncadrementChamps, CsvParseur.EncadrementChamps + CsvParseur.EncadrementChamps) + CsvParseur.EncadrementChamps;
			if (chaine.Contains(" ") || chaine.Contains("\r") || chaine.Contains("\n") || chaine.Contains(SeparChamps)) return CsvParseur.EncadrementChamps + chaine + CsvParseur.EncadrementChamps;
			return chaine;
		}
		#endregion
		#endregion

		#region Méthodes statiques publiques

		#region ChampsVersCsv
		/// <summary>
		/// Writes one "NAME:TYPE" header line joined with literal commas. A type ending in ")"
		/// keeps only the part before "(", so "VARCHAR(20)" becomes "VARCHAR", which DbChamps() can
		/// map back.
		/// </summary>
		public static string ChampsVersCsv(DbChamp[] champs) {
			if (champs == null || champs.Length < 1) {
				return String.Empty;
			}
			string[] chaines = new string[champs.Length];
			for (int i = 0; i < champs.Length; i++) {
				string nom = champs[i].Nom;
				string nType = champs[i].NomType;
				if (nType.Droite(1) == ")") {
					nType = nType.SepareePar("(")[0];
				}
				chaines[i] = nom + ":" + nType;
			}
			return String.Join(",", chaines);
		}
		#endregion

		#region ValeurVersCsv
		/// <summary>
		/// DBNull, numeric zero and false all become an empty field. That mirrors DbEnregistrement,
		/// which turns an empty numeric field back into 0. Types outside the listed ChampType cases
		/// throw.
		/// </summary>
		public static string ValeurVersCsv(DbChamp champ, object valeur, bool avecTrim = true) {
			if (valeur == DBNull.Value) {
				return String.Empty;
			}
			ChampType champType = ChampTypeProvider.GetChampType(champ.Type);
			string chaine;
			switch (champType) {
				case ChampType.String:
					// Strings are trimmed only when both the static AvecTrim and this call's
					// avecTrim are true.
					chaine = (valeur == null) ? String.Empty : (AvecTrim && avecTrim) ? ((string)valeur).Trim() : (string)valeur;
					break;
				case ChampType.Int64:
					chaine = ((long)valeur == 0L) ? String.Empty : ((long)valeur).ToString();
					break;
				case ChampType.Int32:
					chaine = ((int)valeur == 0) ? String.Empty : ((int)valeur).ToStringI();
					break;
				case ChampType.Int16:
					chaine = ((short)valeur == 0) ? String.Empty : ((short)valeur).ToString();
					break;
				case ChampType.Byte:
					chaine = ((byte)valeur == 0) ? String.Empty : ((byte)valeur).ToString();
					break;
				case ChampType.Boolean:
					chaine = ((bool)valeur) ? "1" : String.Empty;
					break;
				case ChampType.ByteArray:
					chaine = ((byte[])valeur).ToBase64();
					break;
				case ChampType.Decimal:
					chaine = ((decimal)valeur == 0) ? String.Empty : ((decimal)valeur).ToStringI();
					break;
				case ChampType.DateTimeNullable:
					// A midnight time is dropped, leaving 10 characters, which DbEnregistrement
					// then reads through its date-only branch.
					chaine = (valeur != null) ? (((DateTime)valeur)).ToString("yyyy-MM-dd HH:mm:ss").Replace(" 00:00:00", String.Empty) : String.Empty;
					break;
				case ChampType.DateTime:
					chaine = (((DateTime)valeur)).ToString("yyyy-MM-dd HH:mm:ss").Replace(" 00:00:00", String.Empty);
					break;
				case ChampType.DateNullable:
					chaine = (valeur != null) ? ((Date)valeur).ToString("yyyy-MM-dd") : String.Empty;
					break;
				case ChampType.Date:
					chaine = ((Date)valeur).ToString("yyyy-MM-dd");
					break;
				case ChampType.TimeSpanNullable:
					// The "c" format writes a day part for spans of a day or more.
					chaine = (valeur != null) ? (((TimeSpan)valeur)).ToString("c") : String.Empty;
					break;
				case ChampType.TimeSpan:
					chaine = (((TimeSpan)valeur)).ToString("c");
					break;
				case ChampType.Enum:
					chaine = ((int)valeur).ToString();
					break;
				default:
					throw new Exception("Type non géré");
			}
			return EncadrerSiNecessaire(chaine);
		}
		#endregion

		#region EnregistrementVersCsv
		/// <summary>
		/// Values are taken by position from valeurs, one per descriptor. Each is prefixed with
		/// SeparChamps and the leading separator is removed at the end, so an empty champs gives an
		/// empty string.
		/// </summary>
		public static string EnregistrementVersCsv(DbChamp[] champs, DbEnregistrement enregistrement) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < champs.Length; i++) {
				sb.Append(CsvParseur.SeparChamps + ValeurVersCsv(champs[i], enregistrement.valeurs[i]));
			}
			if (sb.Length < CsvParseur.SeparChamps.Length) {
				return String.Empty;
			}
			return sb.Remove(0, CsvParseur.SeparChamps.Length).ToString();
		}
		#endregion

		#region EnregistrementsVersCsv
		/// <summary>
		/// Each line is preceded by CRLF, so the result can follow a header line directly. Null or
		/// empty inputs give an empty string.
		/// </summary>
		public static string EnregistrementsVersCsv(DbChamp[] champs, DbEnregistrement[] enregistrements) {
			if (champs == null || enregistrements == null || champs.Length < 1 || enregistrements.Length < 1) {
				return String.Empty;
			}
			StringBuilder sb = new StringBuilder();
			foreach (DbEnregistrement enreg in enregistrements) {
				sb.Append("\r\n" + EnregistrementVersCsv(champs, enreg));
			}
			return sb.ToString();
		}
		#endregion

		#region DbResultatVersCsv
		/// <summary>
		/// Writes a first line with five counters, then the descriptor header, then the lines. This
		/// is the layout DbResultatDepuisCsv reads back.
		/// </summary>
		public static string DbResultatVersCsv(DbResultat resultat) {
			return (resultat.NbChamps + "," + resultat.NbEnregistrements + "," + resultat.InsertId + "," + resultat.TicksAvecFetch + "," + resultat.TicksSansFetch) + "\r\n" + ChampsVersCsv(resultat.Champs) + EnregistrementsVersCsv(resultat.Champs, resultat.Enregistrements);
		}
		#endregion

		#region DbResultatDepuisCsv
		/// <summary>
		/// Reads the five counters by position from the text before the first CRLF, so that line
		/// needs at least five comma-separated parts. The rest is parsed with keys, and DbChamps()
		/// rebuilds the types from the "NAME:TYPE" header.
		/// </summary>
		public static ICsv DbResultatDepuisCsv(DbResultat resultat, string csv) {
			string[] entete = csv.Avant("\r\n").SepareePar(",");
			resultat.NbChamps = entete[0].ToInteger();
			resultat.NbEnregistrements = entete[1].ToInteger();
			resultat.InsertId = entete[2].ToInteger();
			resultat.TicksAvecFetch = entete[3].ToInteger();
			resultat.TicksSansFetch = entete[4].ToInteger();
			CsvParseur cp = new CsvParseur();
			cp.Parser(csv.Apres("\r\n"));
			resultat.Champs = cp.DbChamps();
			resultat.Enregistrements = cp.DbEnregistrements();
			return resultat;
		}
		#endregion

		#region DbEnregDepuisCsv
		/// <summary>
		/// Only the first data line is used. Text with a header and no data line fails at
		/// Enregs[0].
		/// </summary>
		public static ICsv DbEnregDepuisCsv(DbEnreg dbEnreg, string csv) {
			CsvParseur cp = new CsvParseur();
			cp.Parser(csv);
			return CsvParseur.DbEnregDepuisCsv(dbEnreg, cp.Cles, cp.Enregs[0]);
		}
		#endregion

		#region DbEnregDepuisCsv
		/// <summary>
		/// Zip pairs keys and values by position and stops at the shorter line. The type comes from
		/// the last two characters of the key: "X_ID" with an empty value gives null, and "X_BO" is
		/// true only for "1". Keys ending in "_" and unknown suffixes are skipped.
		/// </summary>
		public static ICsv DbEnregDepuisCsv(DbEnreg dbEnreg, CsvLigne cles, CsvLigne enreg) {
			foreach (var t in cles.Zip(enreg, (a, b) => new { key = a, va = b })) {
				string cle = t.key;
				if (cle.Droite(1) == "_") continue;
				string valeur = t.va;
				switch (cle.Droite(2)) {
					case "ID": // Int ou null
						dbEnreg[cle] = (valeur == String.Empty) ? (int?)null : valeur.ToInteger();
						break;
					case "EN": // Int
						dbEnreg[cle] = valeur.ToInteger();
						break;
					case "BT":// Blob texte
					case "CH":// Char
					case "DT":// Date
					case "HR":// Heure
					case "DH":// DateHeure
						// Date, time and text values are kept as strings.
						dbEnreg[cle] = valeur;
						break;
					case "BO":// Booléen
						dbEnreg[cle] = (valeur == "1");
						break;
					case "BB":// Blob
						dbEnreg[cle] = valeur.FromBase64();
						break;
					case "DC":// Decimal
						dbEnreg[cle] = valeur.ToDecimal();
						break;
					default:
						continue;
				}
			}
			return dbEnreg;
		}
		#endregion

		#region DbEnregVersCsv
		/// <summary>
		/// Builds a key line and a value line with literal commas, using the same suffix rules as
		/// DbEnregDepuisCsv. Only BT and CH values pass through EncadrerSiNecessaire. A key with an
		/// unknown suffix is written with an empty value, whereas the reader skips such keys.
		/// </summary>
		public static string DbEnregVersCsv(DbEnreg dbEnreg) {
			StringBuilder sbCles = new StringBuilder();
			StringBuilder sbEnreg = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in dbEnreg) {
				string cle = kv.Key;
				if (cle.Droite(1) == "_") continue;
				switch (cle.Droite(2)) {
					case "ID": // Int nullable
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						sbEnreg.Append((kv.Value != null) ? ((int)kv.Value).ToString() : String.Empty);
						break;
					case "EN": // Int
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						sbEnreg.Append(kv.Value.ToString());
						break;
					case "DT":// Date
					case "HR":// Heure
					case "DH":// DateHeure
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						sbEnreg.Append((string)kv.Value);
						break;
					case "BO":// Booléen
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						sbEnreg.Append(((bool)kv.Value) ? "1" : String.Empty);
						break;
					case "BB":// Blob
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						sbEnreg.Append(((byte[])kv.Value).ToBase64());
						break;
					case "DC":// Decimal
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						// Decimal uses the current culture, then any comma becomes a dot, so 1,5
						// becomes 1.5.
						sbEnreg.Append(((decimal)kv.Value).ToString().Replace(",","."));
						break;
					case "BT":// Blob texte
					case "CH":// Char
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						sbEnreg.Append(EncadrerSiNecessaire((string)kv.Value));
						break;
					default:
						sbCles.Append("," + cle);
						sbEnreg.Append(",");
						continue;
				}
			}
			if (sbCles.Length < 1) return String.Empty;
			// Drops the leading comma of each line. With no written key, the result is empty.
			return sbCles.Remove(0, 1).ToString() + "\r\n" + sbEnreg.Remove(0, 1).ToString();
		}

		#endregion

		#region CollectionnableDepuisCsv
		public static ICsv CollectionnableDepuisCsv(ICollectionnable collectionnable, string csv) {
			CsvParseur cp = new CsvParseur();
			cp.Parser(csv);
			return CollectionnableDepuisCsv(collectionnable, cp.Cles, cp.Enregs[0]);
		}

		/// <summary>
		/// Each key found in the type's ParName table is converted by the property's ChampType and
		/// set through SetValue. Keys not in the table are ignored. An empty value gives null for
		/// the nullable int, date, date-time and time-span cases.
		/// </summary>
		public static ICsv CollectionnableDepuisCsv(ICollectionnable collectionnable, CsvLigne cles, CsvLigne enreg) {
			DbProprietesStd dbProprietes = DbProprietesStd.GetProprietes(collectionnable.GetType());
			for (int i = 0; i < cles.Count; i++) {
				if (dbProprietes.ParName.ContainsKey(cles[i])) {
					DbPropriete dbPropriete = dbProprietes.ParName[cles[i]];
					object valeur;
					switch (ChampTypeProvider.GetChampType(dbPropriete.PropertyInfo.PropertyType)) {
						case ChampType.Boolean:
							valeur = enreg[i] == "1";
							break;
						case ChampType.Byte:
						case ChampType.Int16:
						case ChampType.Int32:
						case ChampType.Int64:
							// Byte, Int16, Int32 and Int64 all go through ToInteger.
							valeur = enreg[i].ToInteger();
							break;
						case ChampType.Int32Nullable:
							valeur = (enreg[i] == null || enreg[i] == String.Empty) ? (int?)null : enreg[i].ToInteger();
							break;
						case ChampType.ByteArray:
							valeur = enreg[i].FromBase64();
							break;
						case ChampType.Decimal:
							valeur = enreg[i].ToDecimal();
							break;
						case ChampType.Enum:
							valeur = Enum.ToObject(dbPropriete.PropertyInfo.PropertyType, enreg[i].ToInteger());
							break;
						case ChampType.String:
							valeur = enreg[i];
							break;
						case ChampType.Date:
							valeur = enreg[i].VersDate();
							break;
						case ChampType.DateNullable:
							valeur = (enreg[i] == String.Empty) ? (Date?)null : enreg[i].VersDate();
							break;
						case ChampType.DateTime:
							valeur = enreg[i].VersDateTime();
							break;
						case ChampType.DateTimeNullable:
							valeur = (enreg[i] == String.Empty) ? (DateTime?)null : enreg[i].VersDateTime();
							break;
						case ChampType.TimeSpan:
							valeur = enreg[i].VersTimeSpan();
							break;
						case ChampType.TimeSpanNullable:
							valeur = (enreg[i] == String.Empty) ? (TimeSpan?)null : enreg[i].VersTimeSpan();
							break;
						default:
							throw new Exception("Type non géré dans CsvParseur.CollectionnableDepuisCsv");
					}
					dbPropriete.SetValue(collectionnable, valeur);
				}
			}
			return collectionnable;
		}
		#endregion

		#region CollectionnableVersCsv
		/// <summary>
		/// The optional header comes from ProprietesVersCsv. Values come from the public instance
		/// properties, skipping names ending in "_". The include and exclude lists are compared
		/// with the upper-cased property name. A comma is written before every value after the
		/// first, so a null value leaves an empty field.
		/// </summary>
		public static string CollectionnableVersCsv(ICollectionnable collectionnable, bool avecCles, string[] champsInclus = null, string[] champsExclus = null) {
			StringBuilder sb = avecCles ? new StringBuilder(ProprietesVersCsv(DbProprietesStd.GetProprietes(collectionnable.GetType()), champsInclus, champsExclus) + "\r\n") : new StringBuilder();
			PropertyInfo[] pInfos = collectionnable.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
			bool premiere = true;
			foreach (PropertyInfo pInfo in pInfos) {
				if (pInfo.Name.Droite(1) == "_") continue;
				if (champsExclus != null && pInfo.Name.Majuscule().Dans(champsExclus)) continue;
				if (champsInclus != null && !pInfo.Name.Majuscule().Dans(champsInclus)) continue;
				object valeur = pInfo.GetValue(collectionnable, null);
				if (premiere) {
					premiere = false;
				}
				else {
					sb.Append(',');
				}
				if (valeur == null) continue;
				switch (ChampTypeProvider.GetChampType(pInfo.PropertyType)) {
					// As in ValeurVersCsv, zero numbers and false are written as empty fields.
					case ChampType.Boolean: if ((bool)valeur) sb.Append('1'); break;
					case ChampType.Int16: if ((short)valeur != 0) sb.Append(((short)valeur).ToString()); break;
					case ChampType.Int32: if ((int)valeur != 0) sb.Append(((int)valeur).ToString()); break;
					case ChampType.Int64: if ((long)valeur != 0L) sb.Append(((long)valeur).ToString()); break;
					case ChampType.Byte: if ((byte)valeur != 0) sb.Append(((byte)valeur).ToString()); break;
					case ChampType.Int32Nullable: if (valeur != null) sb.Append(((int?)valeur).ToString()); break;
					// A non-empty byte array is written as quoted base64, and an empty one as an
					// empty field.
					case ChampType.ByteArray: if (((byte[])valeur).Length > 0) sb.Append('"').Append(((byte[])valeur).ToBase64()).Append('"'); break;
					case ChampType.Decimal: sb.Append(((decimal)valeur).ToString().Replace(',', '.')); break;
					case ChampType.Enum: sb.Append(Convert.ToInt32(valeur).ToString()); break;
					case ChampType.String:
						if (((string)valeur).Contains('\x00')) {
							// Caractère null à l'intérieur d'une chaîne même encadrée est cause d'arrêt de lecture si le fichier est enregistré en texte ANSI
							valeur = ((string)valeur).Replace('\x00', ' ');
						}
						// Quotes are doubled inside a quoted field. Unlike EncadrerSiNecessaire, a
						// space alone does not cause quoting here.
						if (((string)valeur).Contains('"')) {
							sb.Append('"').Append(((string)valeur).Replace("\"", "\"\"")).Append('"');
						}
						else if (((string)valeur).Contains(',') || ((string)valeur).Contains('\r') || ((string)valeur).Contains('\n')) {
							sb.Append('"').Append(((string)valeur)).Append('"');
						}
						else {
							sb.Append(((string)valeur));
						}
						break;
					case ChampType.Date:
					case ChampType.DateNullable:
						sb.Append(((Date)valeur).VersBase());
						break;
					case ChampType.DateTime:
					case ChampType.DateTimeNullable:
						sb.Append(((DateTime)valeur).VersBase(true, true));
						break;
					case ChampType.TimeSpan:
						sb.Append(((TimeSpan)valeur).VersBase());
						break;
					case ChampType.TimeSpanNullable:
						sb.Append(((TimeSpan)valeur).VersBase());
						break;
					default: throw new Exception("Type non géré dans CsvParseur.CollectionnableVersCsv");
				}
			}
			return sb.ToString();
		}
		#endregion

		#region CollectionnablesDepuisCsv
		public static ICsv CollectionnablesDepuisCsv<T>(ICollectionnables collectionnables, string csv, bool lanceException = true) where T : Collectionnable, new() {
			CsvParseur cp = new CsvParseur();
			cp.Parser(csv);
			return CollectionnablesDepuisCsv<T>(collectionnables, cp.Cles, cp.Enregs, lanceException);
		}

		/// <summary>
		/// Adds one new T per line, in line order. A conversion error stops the loop with the
		/// earlier items already added.
		/// </summary>
		public static ICsv CollectionnablesDepuisCsv<T>(ICollectionnables collectionnables, CsvLigne cles, CsvLignes enregs, bool lanceException = true) where T : Collectionnable, new() {
			foreach (CsvLigne enreg in enregs) {
				T nouv = new T();
				CollectionnableDepuisCsv(nouv, cles, enreg);
				collectionnables.Add(nouv);
			}
			return collectionnables;
		}
		#endregion

		#region ProprietesVersCsv
		/// <summary>
		/// Joins the Name of each ParName entry with commas, applying the exclude list and then the
		/// include list against Name as it stands. No kept name gives an empty string.
		/// </summary>
		public static string ProprietesVersCsv(DbProprietesStd proprietes, string[] champsInclus = null, string[] champsExclus = null) {
			StringBuilder sb = new StringBuilder();
			foreach (DbPropriete dbPropriete in proprietes.ParName.Values) {
				if (champsExclus != null && dbPropriete.Name.Dans(champsExclus)) continue;
				if (champsInclus != null && !dbPropriete.Name.Dans(champsInclus)) continue;
				sb.Append("," + dbPropriete.Name);
			}
			if (sb.Length > 0) {
				return sb.Remove(0, 1).ToString();
			}
			else {
				return sb.ToString();
			}
		}
		#endregion

		#region CollectionnablesVersCsv
		/// <summary>
		/// The header and every value line use the same include and exclude lists, so their columns
		/// are filtered alike. Each line is preceded by CRLF.
		/// </summary>
		public static string CollectionnablesVersCsv<T>(Collectionnables<T> collectionnables, string[] champsInclus = null, string[] champsExclus = null) where T : Collectionnable, new() {
			StringBuilder sb = new StringBuilder(ProprietesVersCsv(DbProprietesStd.GetProprietes(typeof(T)), champsInclus, champsExclus));
			foreach (T coll in collectionnables) {
				sb.Append("\r\n" + CollectionnableVersCsv(coll, false, champsInclus, champsExclus));
			}
			return sb.ToString();
		}
		#endregion

		#region TableauChaineVersCsv
		/// <summary>
		/// Writes the strings as one CSV line of string fields quoted by EncadrerSiNecessaire. An
		/// empty array gives an empty string.
		/// </summary>
		public static string TableauChaineVersCsv(string[] chaines, bool avecTrim = true) {
			StringBuilder sb = new StringBuilder();
			DbChamp champ = new DbChamp("Chaine", typeof(string), "string");
			foreach (string chaine in chaines) {
				sb.Append(CsvParseur.SeparChamps + CsvParseur.ValeurVersCsv(champ, (avecTrim) ? chaine.Trim() : chaine, avecTrim));
			}
			if (sb.Length < CsvParseur.SeparChamps.Length) {
				return String.Empty;
			}
			return sb.Remove(0, CsvParseur.SeparChamps.Length).ToString();
		}
		#endregion

		#region CsvVersTableauChaine
		/// <summary>
		/// Parses without keys, so the first line is data. Only that line is returned, and empty
		/// text gives an empty array.
		/// </summary>
		public static string[] CsvVersTableauChaine(string csv) {
			CsvParseur csvParseur = new CsvParseur();
			csvParseur.Parser(csv, false);
			return (csvParseur.Enregs.Count > 0) ? csvParseur.Enregs[0].ToArray() : new string[0];
		}
		#endregion

		public static string	SeparEnregs = "\r\n";
		/// <summary>
		/// EncadrerSiNecessaire, EnregistrementVersCsv and TableauChaineVersCsv read this setting.
		/// ChampsVersCsv, DbEnregVersCsv and CollectionnableVersCsv write literal commas, and
		/// Parser takes its separator as an argument.
		/// </summary>
		public static string	SeparChamps = ",";
		public static string	EncadrementChamps = "\"";
		/// <summary>
		/// Global switch that ValeurVersCsv combines with its own avecTrim argument.
		/// </summary>
		public static bool AvecTrim = true;

		#endregion
	}
}
