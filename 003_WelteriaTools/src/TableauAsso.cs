/*
 * String-keyed collection that serializes itself by writing each entry into the SerializationInfo
 * under its key as the entry name. The protected constructor used during deserialization rebuilds
 * the entries by reading every stored name and value back through SetObjectData.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welteria.Tools {
	[Serializable]
	public class TableauAsso<T>:Dictionnaire<string,T> {

		/// <summary>
		/// Ajoute un élément à partir d'une paire clé/valeur.
		/// </summary>
		/// <param name="donnee">Donnee à ajouter.</param>
		public void Add(KeyValuePair<string, T> donnee) {
			base.Add(donnee.Key, donnee.Value);
		}

		public TableauAsso() {
		}

		protected TableauAsso(SerializationInfo info, StreamingContext context) {
			// The formatter calls this constructor, so every entry found in info is added back as
			// a key.
			SetObjectData(info, context);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {

			foreach (string nom in this.Keys) {
				// Only the key and value pairs are written; nothing else about the instance is
				// stored.
				info.AddValue(nom, this[nom]);
			}
		}

		public void SetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationInfoEnumerator enumerateur = info.GetEnumerator();
			SerializationEntry entree;

			while (enumerateur.MoveNext()) {
				entree = enumerateur.Current;
				// Each stored value is cast back to T, so a value of any other type throws
				// InvalidCastException.
				this.Add(entree.Name, (T)entree.Value);
			}
		}


	}
}
