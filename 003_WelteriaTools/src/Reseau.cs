/*
 * Supplies the current user and machine names, each of which can be overridden by assigning a
 * value, and resolves host IP addresses through DNS.
 */
using System;
using System.Net;
using System.Security.Principal;

namespace Welteria.Tools {
	public static class Reseau {

		private static string _utilisateur;

		/// <summary>
		/// Nom du compte de l'utilisateur.
		/// </summary>
		public static string Utilisateur {
			get {
				// A value assigned through the setter wins; otherwise the Windows identity is
				// queried again on every read, since nothing is cached.
				if (_utilisateur != null) { return _utilisateur; }
				string utilisateur = WindowsIdentity.GetCurrent().Name;
				utilisateur=utilisateur.Extrait(1,"\\");
				return utilisateur;
			}
			set {
				_utilisateur = value;
			}
		}

		private static string _machine;

		public static string Machine {
			get {
				if (_machine != null) { return _machine; }
				return Environment.MachineName;
			}
			set {
				_machine = value;
			}
		}


		public static IPAddress[] AdressesIP(string hostName="") {
			// The empty default stands for the local machine, whose own host name is resolved.
			return Dns.GetHostAddresses(hostName == string.Empty ? Dns.GetHostName() : hostName);
		}
	
	}
}
