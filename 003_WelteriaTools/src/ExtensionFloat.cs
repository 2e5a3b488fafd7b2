using System;

namespace Welteria.Tools
{
	public static class ExtensionFloat
	{
		#region Arrondi

		/// <summary>Arrondi à la valeur entière la plus proche</summary>
		public static int ArrondirEntier(this float nombre)
		{
			return (int)Math.Round(nombre);
		}

		/// <summary>Arrondi au dixième le plus proche</summary>
		public static decimal ArrondirDixieme(this float nombre)
		{
			return (decimal)Math.Round(nombre, 1);
		}

		/// <summary>Arrondi au centième le plus proche</summary>
		public static decimal ArrondirCentieme(this float nombre)
		{
			return (decimal)Math.Round(nombre, 2);
		}
		#endregion
	}
}
