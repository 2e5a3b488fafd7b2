/*
 * Turns Environment.OSVersion into a short Windows label and can also append the framework's full
 * description of the system. The platform chooses the branch, and the version numbers then choose
 * the label.
 */
using System;
using System.Net.NetworkInformation;

namespace Welteria.Tools {
	public static class Systeme {

		public static string Version(bool versionLongue = false) {

			OperatingSystem version = Environment.OSVersion;
			version.Platform.ToString();
			string versionNomme = string.Empty;


			switch (version.Platform) {
				case PlatformID.Win32NT:
					// On NT platforms the major version picks the label; majors outside 3 to 6
					// leave it empty.
					switch (version.Version.Major) {
						case 3:
							versionNomme = "NT 3.5";
							break;
						case 4:
							versionNomme = "NT 4.0";
							break;
						case 5:
							versionNomme = (version.Version.Minor == 0 ? "NT 5" : "XP");
							break;
						case 6:
							// Any 6.x version other than 6.0 is labelled "7" here.
							versionNomme = (version.Version.Minor == 0 ? "VISTA" : "7");
							break;
						default:
							break;
					}
					break;
				case PlatformID.Win32Windows:
					// Versions 4.0, 4.10 and 4.90 on the older Windows line are told apart by
					// their minor number.
					switch (version.Version.Minor) {
						case 0:
							versionNomme = "Windows 95";
							break;
						case 10:
							versionNomme = (version.Version.Revision.ToString() == "2222A" ? "Windows 98 Deuxième Édition" : "Windows 98");
							break;
						case 90:
							versionNomme = "Windows Me";
							break;
						default:
							break;
					}
					break;
				default:
					// Other platforms get raw numbers; for example, version 4.1 with revision 0
					// gives "4.0 1.0".
					versionNomme = version.Version.Major + "." + version.Version.MajorRevision + " " + version.Version.Minor + "." + version.Version.MinorRevision;
					break;
			}


			// For example, Windows 7 SP1 would give "7 - Windows NT 6.1.7601 Service Pack 1" once
			// the "Microsoft " prefix is removed.
			if (versionLongue) { versionNomme += " - " + version.ToString().Replace("Microsoft ", string.Empty); }


			return versionNomme;

		}

		public static string VersionClr() {
			return Environment.Version.ToString();
		}
	}



}
