using System;

namespace Welteria.Tools
{
	public static class ExtensionDouble
	{
		#region Arrondi

		/// <summary>Arrondi à la valeur entière la plus proche</summary>
		public static int ArrondirEntier(this double nombre)
		{
			return (int)Math.Round(nombre);
		}

		/// <summary>Arrondi au dixième le plus proche</summary>
		public static decimal ArrondirDixieme(this double nombre)
		{
			return (decimal)Math.Round(nombre, 1);
		}

		/// <summary>Arrondi au centième le plus proche</summary>
		public static decimal ArrondirCentieme(this double nombre)
		{
			return (decimal)Math.Round(nombre, 2);
		}
		#endregion
	}
}
