using System;

namespace Welteria.Tools
{
	public static class ExtensionDate
	{
		/// <summary>8/11/2009 1:08:43 PM Renvoi la date dans le format yyyyMMdd</summary>
		public static string VersDate8(this Date? dateNullable)
		{
			if (!dateNullable.HasValue) { return String.Empty; }
			return dateNullable.Value.VersDate8();
		}

		/// <summary>8/11/2009 1:08:43 PM Renvoi la date dans le format ddd dd MMM yyyy</summary>
		public static string VersChaine(this Date? dateNullable)
		{
			if (!dateNullable.HasValue) { return String.Empty; }
			return dateNullable.Value.VersChaine();
		}
	}
}
