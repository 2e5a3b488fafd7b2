/*
 * Runs the project's Http client against an echo server started once on a free localhost port, and
 * checks its results. The server writes back the method, the path and the body, then 500 dots, so
 * the tests can tell where the body ends. The tests cover GET and POST, both with and without a
 * progress callback, a refused method, a server that throws, and a port where nothing listens. One
 * test calls the private certificate check by reflection, because that check needs no network.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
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
            /// <summary>
            /// Any path other than /erreur gets an answer, whatever the method or body.
            /// </summary>
            public override void Executer(HttpListenerContext contexte, byte[] data)
            {
                if (contexte.Request.Url.AbsolutePath == "/erreur")
                    throw new System.InvalidOperationException("erreur");
                // The body is decoded as code page 1252, so accented text sent by the client must
                // arrive in that code page to match the assertions.
                string texte = contexte.Request.HttpMethod + " " + contexte.Request.Url.AbsolutePath + " " + Encoding.GetEncoding(1252).GetString(data);
                Repondre(contexte, Encoding.GetEncoding(1252).GetBytes(texte + new string('.', 500)));
            }
        }

        /// <summary>
        /// Set when HttpTests is first used, so every test in the class shares one running server.
        /// </summary>
        private static readonly string Url = Demarrer();

        private static string Demarrer()
        {
            // Port 0 lets the system pick a free port, which is read and released before the
            // server binds to it.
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
            // The error message is the failure text, so a failed request shows why.
            Assert.True(http.ExecuterRequeteGet(Url + "mots"), http.MsgErreur);
            Assert.StartsWith("GET /mots ", http.Reponse);
            Assert.True(http.ExecuterRequetePost(Url + "joueur", "nom=Léa"), http.MsgErreur);
            // The dot after the body is the first of the 500 padding dots, which proves that
            // nothing follows "nom=Léa".
            Assert.StartsWith("POST /joueur nom=Léa.", http.Reponse);
        }

        [Fact]
        public void MethodeRefuseeEtErreurDuServeur()
        {
            var requete = (HttpWebRequest)WebRequest.Create(Url);
            requete.Method = "DELETE";
            requete.Timeout = 5000;
            // GetResponse throws WebException on an error status, and the status is then read from
            // ex.Response.
            var ex = Assert.Throws<WebException>(() => requete.GetResponse().Close());
            Assert.Equal(HttpStatusCode.MethodNotAllowed, ((HttpWebResponse)ex.Response).StatusCode);
            var http = new Http();
            // The server throws on this path and the result is not checked; the next GET shows the
            // server still answers afterwards.
            http.ExecuterRequeteGet(Url + "erreur");
            Assert.True(http.ExecuterRequeteGet(Url + "mots"), http.MsgErreur);
        }

        [Fact]
        public void RequetesAsynchronesAvecProgression()
        {
            var http = new Http();
            var etapes = new List<HttpEtape>();
            // Each progress notice adds its step to the list, so the last entry is the last step
            // reported.
            Assert.True(http.ExecuterRequetePostAsync(Url + "envoi", "élève", d => etapes.Add(d.Etape)), http.MsgErreur);
            Assert.StartsWith("POST /envoi élève.", http.Reponse);
            Assert.Equal(HttpEtape.Reception, etapes[etapes.Count - 1]);
            // A null callback is accepted. For GET / with no body the reply is "GET / " (6
            // characters) plus 500 dots, which gives 506.
            Assert.True(http.ExecuterRequeteGetAsync(Url, null));
            Assert.Equal(506, http.Reponse.Length);
        }

        /// <summary>Une autorité inconnue et le certificat qu'elle a signé pour localhost (valables cent ans)</summary>
        private const string Autorite =
            "MIIB/jCCAWegAwIBAgIUIQiSX2DNx/AGjf1BS5xTYt0GbakwDQYJKoZIhvcNAQELBQAwEDEOMAwGA1UEAwwFT3J0aG8wIBcNMjYxMjE4MjE1MT" +
            "QxWhgPMjEyNjExMjQyMTUxNDFaMBAxDjAMBgNVBAMMBU9ydGhvMIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDPNvDOg5TypcGRN3+GzrYb" +
            "W1ug+HrgvfxueL9/B5mu7pmIJP/wYkGb49zFO4NME+26lMtZZAbibQgo5kJ6m2f8BU1eHM1ggBoiaDixZSmykVKMrcTIwEfGIF0OtWq4WClMAj" +
            "e/fLMEVnTnKUb+XTxPD07xUbMODDo6IPA8yOdBTQIDAQABo1MwUTAdBgNVHQ4EFgQUfeTWr9DxrejMhehrgjXr/e5EinwwHwYDVR0jBBgwFoAU" +
            "feTWr9DxrejMhehrgjXr/e5EinwwDwYDVR0TAQH/BAUwAwEB/zANBgkqhkiG9w0BAQsFAAOBgQDFjnwRrvu7HCGK6r/TAjmp9haRG24ojRLyiO" +
            "3AtwB+T5M9GIg70r/Pqqx5nc1vTEyboGZdeIVnU/1EbSO+cDc8Y+MUwGUT49GQVJcJOAU8DBz2welJWlbbEwh3J6hZf/bPJeh7zqwxhIxN+eB9" +
            "iiY0EVJf3xpiK0kHnsk+YVqlbw==";
        /// <summary>
        /// The certificate issued to localhost by the authority above, in base64.
        /// </summary>
        private const string Serveur =
            "MIIBqDCCARECFGRjO2lKcCkWUbUNAEr4wQt6l8NuMA0GCSqGSIb3DQEBCwUAMBAxDjAMBgNVBAMMBU9ydGhvMCAXDTI2MTIxODIxNTE0MVoYDz" +
            "IxMjYxMTI0MjE1MTQxWjAUMRIwEAYDVQQDDAlsb2NhbGhvc3QwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBALtV9rCNbg4LI7AzIj1DBGFU" +
            "+KfSogQEzMzix4y11REIIa1YWdIiyMEU6ijLbqKix9GGvdQakQfVBvyY019UNT9n6QXWgrrXamZOhXYY6y4bxrkdcCl55+0C9AEhNLmpIkkAKD" +
            "anAFMvFcd43FPYfAjxBXFIQr98Mjs9wosV7L3NAgMBAAEwDQYJKoZIhvcNAQELBQADgYEAnetXKEyYE0JVz+wv8vi9/+2NkJZ6L76mawpJn+/b" +
            "17LhqKWhpDPVCAO+OC/9uvzgcauY9K0WEAGto29dhVUF2MecWxaW2RpEnNSPk9PZHidgatzlSu9wGGnkABRFKnQl/wPN0LQ5ZZDJDvZj4FEjB+" +
            "1QW07ElJdcb+pjRnrEKEo=";

        [Fact]
        public void ChaineDontSeuleLaRacineEstEnErreur()
        {
            var chaine = new X509Chain();
            // Revocation is not checked, so the only chain error left comes from the unknown root.
            // Build's result is ignored because the chain is only passed on.
            chaine.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chaine.ChainPolicy.ExtraStore.Add(new X509Certificate2(Convert.FromBase64String(Autorite)));
            chaine.Build(new X509Certificate2(Convert.FromBase64String(Serveur)));
            // The arguments follow the RemoteCertificateValidationCallback order: sender,
            // certificate, chain, errors. The first two are null here.
            var verifier = typeof(Http).GetMethod("VerifierCertificat", BindingFlags.Instance | BindingFlags.NonPublic);
            var arguments = new object[] { null, null, chaine, SslPolicyErrors.RemoteCertificateChainErrors };
            Assert.False((bool)verifier.Invoke(new Http(), arguments));
            // ErreurCertificatIgnore is static, so the finally block restores AucuneErreur to keep
            // other tests from inheriting the relaxed setting.
            Http.ErreurCertificatIgnore = Http.ErreurCertificat.RacineNonConnue;
            try
            {
                Assert.True((bool)verifier.Invoke(new Http(), arguments));
            }
            finally
            {
                Http.ErreurCertificatIgnore = Http.ErreurCertificat.AucuneErreur;
            }
        }

        [Fact]
        public void RequeteVersUnServeurAbsent()
        {
            // A free port is found and released, so nothing listens there when the requests are
            // made.
            var ecoute = new TcpListener(IPAddress.Loopback, 0);
            ecoute.Start();
            int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
            ecoute.Stop();
            var http = new Http();
            Assert.False(http.ExecuterRequeteGet("http://localhost:" + port + "/"));
            Assert.NotEqual(string.Empty, http.MsgErreur);
            // The async call fails as well; an empty callback is passed instead of null.
            Assert.False(http.ExecuterRequeteGetAsync("http://localhost:" + port + "/", d => { }));
        }
    }
}
