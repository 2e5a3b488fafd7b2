namespace Welteria.Tools
{
	using System.Xml;

	/// <summary>Classe encapsulant la classe standard XmlElement pour y apporter des méthodes génériques.</summary>
	public class XmlNoeud : XmlElement
	{
		private readonly XmlDoc _xmlDoc;

		/// <summary>Créer une instance de cette classe.</summary>
		/// <param name="xmlDoc">Objet de type XmlDoc (this) pour la création d'objets liés à sa classe de base.</param>
		/// <param name="name">Le nom de ce noeud.</param>
		public XmlNoeud(XmlDoc xmlDoc, string name)
			: base("", name, "", xmlDoc)
		{
			this._xmlDoc = xmlDoc;
		}

		/// <summary>Ajouter un attribut à ce noeud lié à son propriétaire (INode.OwnerDocument). Si l'attribut
		/// existe déjà, la valeur est affectée.
		/// </summary>
		/// <param name="nom">Le nom de l'attribut à ajouter ou à modifier.</param>
		/// <param name="valeur">La valeur de l'attribut (null ou vide n'ajoutera pas l'attribut sauf si memeSiVide est true).</param>
		/// <param name="memeSiVide">true pour ajouter l'attribut même si valeur est une chaîne vide, false pour l'ignorer.</param>
		/// <returns>La classe courante (this).</returns>
		public XmlNoeud CreerEtAjouterAttribut(string nom, string valeur, bool memeSiVide = false)
		{
			if (memeSiVide || (valeur != null && valeur != string.Empty)) this.Attributes.Append(this._xmlDoc.CreateAttribute(nom)).Value = valeur ?? string.Empty;
			return this;
		}

		/// <summary>Créer et retourner un élément de type noeud lié à INode.OwnerDocument.</summary>
		/// <param name="name">Le nom du noeud à créer.</param>
		/// <param name="valeur">La valeur éventuelle du noeud (vide par défaut).</param>
		public XmlNoeud CreerNoeud(string name, string valeur = "")
		{
			var node = new XmlNoeud(this._xmlDoc, name);
			if (valeur != string.Empty) node.InnerText = valeur;
			return node;
		}

		/// <summary>Créer et retourner un élément de type cdata lié à INode.OwnerDocument.</summary>
		/// <param name="name">Le nom du noeud à créer.</param>
		/// <param name="valeur">La valeur éventuelle du noeud (vide par défaut).</param>
		public XmlNoeud CreerNoeudCdata(string name, string valeur = "")
		{
			var node = new XmlNoeud(this._xmlDoc, name);
			if (valeur != string.Empty) node.AppendChild(this._xmlDoc.CreateCDataSection(valeur));
			return node;
		}

		/// <summary>Créer, ajouter et retourner un élément de type noeud lié à INode.OwnerDocument.</summary>
		/// <param name="name">Le nom du noeud à créer.</param>
		/// <param name="valeur">La valeur éventuelle du noeud (vide par défaut).</param>
		public XmlNoeud CreerEtAjouterNoeud(string name, string valeur = "")
		{
			var node = this.CreerNoeud(name, valeur);
			this.AppendChild(node);
			return node;
		}

		/// <summary>Ajouter un noeud fils à ce noeud.</summary>
		/// <param name="noeudFils">Le noeud à ajouter à ce noeud.</param>
		/// <returns>La classe courante (this).</returns>
		public XmlNoeud AjouterNoeud(XmlNoeud noeudFils)
		{
			this.AppendChild(noeudFils);
			return this;
		}
	}
}
