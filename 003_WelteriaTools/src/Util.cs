namespace Welteria.Tools
{
	using System;

	/// <summary>Classe utilitaire diverses.</summary>
	public static class Util
	{
		/// <summary>Savoir si un tableau d'objet contient des références à null.</summary>
		/// <param name="objets">Un tableau d'objet à tester.</param>
		/// <returns>true s'il contient des références à null ou false sinon.</returns>
		public static bool ContientUnNull(params object[] objets)
		{
			foreach (var objet in objets) if (objet == null) return true;
			return false;
		}

		/// <summary>Savoir si un tableau d'objet contient des références à null.
		/// S'il y en a , lever une exception avec un message.
		/// </summary>
		/// <param name="exceptionMessage">Le message de l'exception à lever si null present.</param>
		/// <param name="objets">Un tableau d'objet à tester.</param>
		public static void ContientUnNull(string exceptionMessage, params object[] objets)
		{
			if (Util.ContientUnNull(objets)) throw new ToolsException(exceptionMessage);
		}
		
		/// <summary>Savoir si un tableau de chaînes contient des références à null ou des chaînes de caractères vides.</summary>
		/// <param name="chaines">Un tableau de chaînes à tester.</param>
		/// <returns>True si il contient des références à null ou des chaînes de caractères vides ou false sinon.</returns>
		public static bool ContientUnNullOuEmpty(params string[] chaines)
		{
			foreach (var objet in chaines) if (objet == null || objet == string.Empty) return true;
			return false;
		}

		/// <summary>Effectuer un contrôle null avant d'appeler la méthode Dispose d'un objet et ainsi manager plusieurs disposable.</summary>
		/// <param name="disposables">Un tableau d'objets disposables.</param>
		public static void Dispose(params IDisposable[] disposables)
		{
			foreach (var disposable in disposables) if (disposable != null) disposable.Dispose();
		}
	}
}
