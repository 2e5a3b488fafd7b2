using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Outils
{
    /// <summary>Http contre un HttpServeur sur cette machine (port libre de localhost)</summary>
    public class HttpTests
    {
        /// <summary>Serveur qui renvoie la méthode, le chemin et les octets reçus, en code page 1252</summary>
        private class ServeurEcho : HttpServeur
        {
            public override void Executer(HttpListenerContext contexte, byte[] data)
            {
                if (contexte.Request.Url.AbsolutePath == "/erreur")
                    throw new System.InvalidOperationException("erreur");
                string texte = contexte.Request.HttpMethod + " " + contexte.Request.Url.AbsolutePath + " " + Encoding.GetEncoding(1252).GetString(data);
                Repondre(contexte, Encoding.GetEncoding(1252).GetBytes(texte + new string('.', 500)));
            }
        }

        private static readonly string Url = Demarrer();

        private static string Demarrer()
        {
            var ecoute = new TcpListener(IPAddress.Loopback, 0);
            ecoute.Start();
            int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
            ecoute.Stop();
            var serveur = new ServeurEcho();
            serveur.Initialiser("localhost", port, true, true);
            serveur.Demarrer();
            Http.UtiliserProxyAucun();
            return "http://localhost:" + port + "/";
        }

        [Fact]
        public void GetEtPostSurLeServeur()
        {
            var http = new Http();
            Assert.True(http.ExecuterRequeteGet(Url + "mots"), http.MsgErreur);
            Assert.StartsWith("GET /mots ", http.Reponse);
            Assert.True(http.ExecuterRequetePost(Url + "joueur", "nom=Léa"), http.MsgErreur);
            Assert.StartsWith("POST /joueur nom=Léa.", http.Reponse);
        }

        [Fact]
        public void MethodeRefuseeEtErreurDuServeur()
        {
            var requete = (HttpWebRequest)WebRequest.Create(Url);
            requete.Method = "DELETE";
            requete.Timeout = 5000;
            var ex = Assert.Throws<WebException>(() => requete.GetResponse().Close());
            Assert.Equal(HttpStatusCode.MethodNotAllowed, ((HttpWebResponse)ex.Response).StatusCode);
            var http = new Http();
            http.ExecuterRequeteGet(Url + "erreur");
            Assert.True(http.ExecuterRequeteGet(Url + "mots"), http.MsgErreur);
        }

        [Fact]
        public void RequetesAsynchronesAvecProgression()
        {
            var http = new Http();
            var etapes = new List<HttpEtape>();
            Assert.True(http.ExecuterRequetePostAsync(Url + "envoi", "élève", d => etapes.Add(d.Etape)), http.MsgErreur);
            Assert.StartsWith("POST /envoi élève.", http.Reponse);
            Assert.Equal(HttpEtape.Reception, etapes[etapes.Count - 1]);
            Assert.True(http.ExecuterRequeteGetAsync(Url, null));
            Assert.Equal(506, http.Reponse.Length);
        }

        [Fact]
        public void RequeteVersUnServeurAbsent()
        {
            var ecoute = new TcpListener(IPAddress.Loopback, 0);
            ecoute.Start();
            int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
            ecoute.Stop();
            var http = new Http();
            Assert.False(http.ExecuterRequeteGet("http://localhost:" + port + "/"));
            Assert.NotEqual(string.Empty, http.MsgErreur);
            Assert.False(http.ExecuterRequeteGetAsync("http://localhost:" + port + "/", d => { }));
        }
    }
}
