/*
 * Wraps the Ortho web service behind one shared instance. CreerClientWebService builds and logs in
 * a WsClient. Each public operation then packs its arguments into a WsDatas under a named key,
 * sends it through Executer with a function name, and reads the reply by key. The client lives in
 * one private property, so CreerClientWebService must run before any other call; until then
 * Executer calls a method on a null client and throws. Calling it again replaces the client.
 */
namespace Ortho.Metier
{
	using Welteria.ToolsWs;
    using Welteria.Tools;

	public class ControleurServeur
	{
		#region Attributs

		private const string ORTHO_SERVEUR_WSNAME = "Ortho";

		private const string URL_SERVEUR_TEST = "http://localhost:30000/ws.ortho";
        private const string URL_SERVEUR_REEL = "http://ws-ortho.example/ortho/ws.ortho";
		
		#endregion

		#region Singleton

		private static ControleurServeur _instance;
		private static readonly object _instanceLock = new object();

		/// <summary>
		/// The lock makes the null check and the creation a single step, so threads that reach it
		/// at the same time still share one instance.
		/// </summary>
		public static ControleurServeur Instance
		{
			get
			{
				lock (_instanceLock)
				{
					return _instance ?? (_instance = new ControleurServeur());
				}
			}
		}

		#endregion

		#region Accesseurs

		private WsClient _wsClient { get; set; }

		#endregion

		#region Constructeurs

		/// <summary>
		/// Private, so Instance is the only way to get an object.
		/// </summary>
		private ControleurServeur()
		{
		}

		#endregion

		public void CreerClientWebService(string login, string password)
		{
			string urlServeur = Projet.EnModeTest ? URL_SERVEUR_TEST : URL_SERVEUR_REEL;
            urlServeur = FichierConfig.AppSettingsLire("UrlServeur") ?? URL_SERVEUR_REEL;
			_wsClient = new WsClient();
			// The address, service name and callback are set before Identifier sends the
			// credentials; Identifier's third argument is passed empty.
			_wsClient.Initialiser(urlServeur, null, ORTHO_SERVEUR_WSNAME, TraiterWsCallBack);
			_wsClient.Identifier(login, password, string.Empty);
		}

		/// <summary>
		/// Shared path for every service call: it sends datasIn under the given function name and
		/// returns the reply that the client fills through its out parameter. Only RecupererMaj
		/// passes a progress delegate.
		/// </summary>
		private WsDatas Executer(WsDatas datasIn, string fonction, HttpProgressDelegate httpProgressDelegate = null)
		{
			WsDatas datasOut;
			_wsClient.ExecuterClient(fonction, datasIn, out datasOut, httpProgressDelegate, true);
			return datasOut;
		}

		public string Echo(string texte)
		{
			WsDatas datasIn = new WsDatas().SetData("echo", texte, "softtext");
			WsDatas datasOut = Executer(datasIn, "Echo");
			return datasOut.GetString("echo", true);
		}

		/// <summary>
		/// The result comes back through an out parameter, read from the reply's connexionResultat
		/// entry.
		/// </summary>
		public void Connecter(ConnexionInfo connexionInfos, out ConnexionResultat connexionResultat)
		{
			WsDatas datasIn = new WsDatas().SetData("connexionInfo", connexionInfos);
			WsDatas datasOut = Executer(datasIn, "Connecter");
			connexionResultat = datasOut.GetObjet<ConnexionResultat>("connexionResultat", true);
		}

		public void Deconnecter()
		{
			WsDatas datasIn = new WsDatas();
			Executer(datasIn, "Deconnecter");
		}

		/// <summary>
		/// Fetches the update as raw bytes from the reply's octets entry and reports transfer
		/// progress to the caller's delegate.
		/// </summary>
		public byte[] RecupererMaj(HttpProgressDelegate httpProgressDelegate)
		{
			WsDatas datasIn = new WsDatas();
			WsDatas datasOut = Executer(datasIn, "RecupererMaj", httpProgressDelegate);
			return datasOut.GetByteArray("octets", true);
		}

		public void EnvoyerCommentaire(Commentaire commentaire)
		{
			// The caller's Commentaire is changed in place: its IdMachine is reset to 0 before it
			// is sent.
			commentaire.IdMachine = 0;
			WsDatas datasIn = new WsDatas().SetData("commentaire", commentaire);
			Executer(datasIn, "EnvoyerCommentaire");
		}

		private void TraiterWsCallBack(WsClient.CallBackDonnees callbackDonnees)
		{
			switch (callbackDonnees.CallbackType)
			{
				case WsClient.CallBackType.Message:
					break;
				case WsClient.CallBackType.DemarrageDownload:
					break;
				case WsClient.CallBackType.DemarrageUpload:
					break;
				case WsClient.CallBackType.Fin:
					break;
			}
		}
	}
}
