using System;
using System.Globalization;

namespace Welteria.Tools
{
	public static class ExtensionDecimal
	{
		#region Entier

		/// <summary>Convertie le nombre décimal en entier</summary>
		public static int ToInteger(this decimal nombre)
		{
			return (int)nombre;
		}
		#endregion


		#region String

		/// <summary>Convertie le nombre décimal en string avec invariant culture</summary>
		public static string ToStringI(this decimal nombre)
		{
			return String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:G29}", nombre);
		}
		#endregion


		#region Arrondi

		/// <summary>Arrondi au millième le plus proche</summary>
		public static string ArrondirMilliemes(this decimal nombre)
		{
			return String.Format("{0:f3}", nombre);
		}

		/// <summary>Arrondi au centième le plus proche</summary>
		public static string ArrondirCentiemes(this decimal nombre)
		{
			return String.Format("{0:f2}", nombre);
		}

		/// <summary>Arrondi au dixième le plus proche</summary>
		public static string ArrondirDixiemes(this decimal nombre)
		{
			return String.Format("{0:f1}", nombre);
		}

		/// <summary>Arrondi à la valeur entière la plus proche</summary>
		public static string ArrondirEntier(this decimal nombre)
		{
			return String.Format("{0:f0}", nombre);
		}
		#endregion
	}
}
