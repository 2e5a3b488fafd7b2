using System;

namespace Welteria.Tools
{
	public static class ExtensionChar
	{
		/// <summary>Répète le caractère "nombre" fois</summary>
		public static string Repeter(this char caract, int nombre)
		{
			return new string(caract, nombre);
		}

		/// <summary>Renvoi vrai si le caractère est parmi les éléments</summary>
		public static bool Dans(this char caract, params char[] elements)
		{
			foreach (char c in elements)
			{
				if (c == caract) { return true; }
			}
			return false;
		}

		/// <summary>Renvoi vrai si le caractère est dans "chaine"</summary>
		public static bool DansChaine(this char caract, string chaine)
		{
			return chaine.IndexOf(caract) >= 0;
		}

		/// <summary>Convertie le caractère en entier. '5' => 5, retourne 0 si le caractère n'est pas entre '0' et '9'</summary>
		public static int ToInteger(this char caract)
		{
			if (caract < '0' || caract > '9') { return 0; }
			return (byte)caract - 48;
		}

		public static int Code(this char caract)
		{
			return Convert.ToInt32(caract);
		}
	}
}
