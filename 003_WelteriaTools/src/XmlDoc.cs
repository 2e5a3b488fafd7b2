namespace Welteria.Tools
{
	using System.Text;
	using System.Xml;

	/// <summary>Classe encapsulant la classe standard XmlDocument pour y apporter des méthodes génériques.</summary>
	public class XmlDoc : XmlDocument
	{
		/// <summary>Obtient ou définit la déclaration qui sert à retrouver le format du document.</summary>
		public XmlDeclaration Declaration;

		/// <summary>Créer une instance de la classe.</summary>
		public XmlDoc() { }

		/// <summary>Créer une instance de la classe.</summary>
		/// <param name="xml">Le texte XML à charger.</param>
		public XmlDoc(string xml) { this.LoadXml(xml); }

		/// <summary>Créer une instance de la classe.</summary>
		/// <param name="encoding">L'encodage à utilise.</param>
		public XmlDoc(Encoding encoding)
		{
			this.Declaration = this.CreateXmlDeclaration("1.0", encoding.WebName, null);
			this.AppendChild(this.Declaration);
		}

		/// <summary>Charger le texte XML passé en paramètre (pas de lecture de fichier).</summary>
		/// <param name="xml">Le texte du document XML.</param>
		public XmlDoc Charger(string xml)
		{
			this.LoadXml(xml);

			Declaration = this.ChildNodes.Count > 0 && this.ChildNodes[0].NodeType == XmlNodeType.XmlDeclaration
				? this.ChildNodes[0] as XmlDeclaration
				: null;

			return this;
		}

		/// <summary>Lire et charger un fichier XML.</summary>
		/// <param name="fichierNom">Le nom pleine du fichier à charger.</param>
		public XmlDoc Lire(string fichierNom)
		{
			return this.Charger(new Fichier(fichierNom).LireTout());
		}

		/// <summary>Ajouter un élément de type noeud à INode.OwnerDocument.</summary>
		/// <param name="noeud">Le noeud à ajouter.</param>
		public XmlDoc AjouterNoeud(XmlNoeud noeud)
		{
			this.AppendChild(noeud);
			return this;
		}

		/// <summary>Créer et retourner un élément de type noeud lié à INode.OwnerDocument.</summary>
		/// <param name="nom">Le nom du noeud à créer.</param>
		public XmlNoeud CreerNoeud(string nom)
		{
			return new XmlNoeud(this, nom);
		}

		/// <summary>Créer, ajouter et retourner un élément de type noeud lié à INode.OwnerDocument.</summary>
		/// <param name="nom">Le nom du noeud à créer.</param>
		public XmlNoeud CreerEtAjouterNoeud(string nom)
		{
			var noeud = this.CreerNoeud(nom);
			this.AppendChild(noeud);
			return noeud;
		}

		/// <summary>Convertir le document en chaîne de caractères.</summary>
		public string VersChaine()
		{
			return this.OuterXml;
		}

		/// <summary>Convertir le document en chaîne de caractères formatée et respectant l'encoding XML.</summary>
		public string VersChaineFormatee()
		{
			Encoding encoding;

			if (this.Declaration == null || this.Declaration.Encoding == Encoding.UTF8.WebName) encoding = new UTF8Encoding(false);
			else encoding = Encoding.GetEncoding(this.Declaration.Encoding);

			var settings = new XmlWriterSettings {
				Encoding = encoding,
				Indent = true,
				IndentChars = "\t",
				NewLineChars = "\r\n",
				NewLineHandling = NewLineHandling.Replace
			};

			var ms = new System.IO.MemoryStream();

			using (XmlWriter xmlWriter = XmlWriter.Create(ms, settings)) {
				this.WriteTo(xmlWriter);
			}

		    return ms.ToArray().ToBinaryString(encoding);
		}
	}
}
