using System;

namespace Welteria.Tools
{
	public static class ExtensionEnum
	{
		/// <summary>Renvoi vrai si l'élément est parmi les éléments listés</summary>
		public static bool Dans(this Enum element, params Enum[] elements)
		{
			foreach (Enum e in elements)
			{
				if (element.Equals(e)) { return true; }
			}
			return false;
		}

		/// <summary>Renvoi la valeur entière associée à l'énumération</summary>
		public static int ToInteger(this Enum element)
		{
			return (int)(Enum.ToObject(element.GetType(), element));
		}

		/// <summary>Renvoi la valeur chaine associée à l'énumération</summary>
		public static string VersChaine(this Enum element)
		{
			return Enum.GetName(element.GetType(), element);
		}
	}
}
