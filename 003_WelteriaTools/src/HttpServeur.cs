/*
 * Base class for a small HTTP endpoint built on HttpListener. A subclass implements Executer to
 * handle each accepted request body and can reply with Repondre. The constructor applies
 * localhost, port 80 and both methods allowed, and settings from Initialiser only take effect at
 * the next Demarrer, which builds the prefix from them. Demarrer starts the listener and one
 * thread that serves requests one after another. Traiter answers 405 to any method that is not an
 * allowed GET or POST; otherwise it reads the whole body into memory and passes it to Executer.
 */
namespace Welteria.Tools {
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;

    public abstract class HttpServeur {
        public string Hote { 
            get {
                return _hote;
            }
        }

        public int Port {
            get {
                return _port;
            }
        }

        public bool MethodeGetOk {
            get {
                return _methodeGetOk;
            }
        }

        public bool MethodePostOk {
            get {
                return _methodePostOk;
            }
        }

        private string _hote;
        private int _port;
        private bool _methodeGetOk;
        private bool _methodePostOk;
        private HttpListener listener;
        private Thread thread;

        public HttpServeur() {
            Initialiser();
        }

        public void Initialiser(string hote = "localhost", int port = 80, bool methodeGetOk = true, bool methodePostOk = true) {
            _hote = hote;
            _port = port;
            _methodeGetOk = methodeGetOk;
            _methodePostOk = methodePostOk;
        }

        public void Demarrer() {
            listener = new HttpListener();
            listener.Prefixes.Add(Formateur.Chaine("http://{0}:{1}/", Hote, Port.ToStringI()));
            listener.Start();
            thread = new Thread(new ThreadStart(Attendre));
            thread.Start();
        }

        private void Attendre() {
            // Requests are handled one at a time on this single thread, so a slow Executer delays
            // every later request. An exception from the handler aborts that response and the loop
            // goes on.
            while (true) {
                HttpListenerContext context = listener.GetContext();
                try {
                    Traiter(context);
                } catch (Exception) {
                    context.Response.Abort();
                }
            }
        }

        private void Traiter(HttpListenerContext contexte) {
            string methode = contexte.Request.HttpMethod;
            // GET and POST are refused when disabled, and every other method is always refused.
            if (
                ((methode == "GET") && (!MethodeGetOk))
                ||
                ((methode == "POST") && (!MethodePostOk))
                ||
                (!methode.Dans("GET", "POST"))
                )  {
                contexte.Response.StatusCode = (int)HttpStatusCode.MethodNotAllowed;
                contexte.Response.Close();
                return;
            }
            // The body is read completely before Executer is called, so the handler receives one
            // byte array and a large body is held in memory.
            using (BinaryReader reader = new BinaryReader(contexte.Request.InputStream)) {
                using (MemoryStream memstream = new MemoryStream()) {
                    byte[] buffer = new byte[4096];
                    int read;
                    while ((read = reader.Read(buffer, 0, buffer.Length)) != 0) {
                        memstream.Write(buffer, 0, read);
                    }
                    byte[] data = memstream.ToArray();
                    Executer(contexte, data);
                }
            }
        }

        public abstract void Executer(HttpListenerContext contexte, byte[] data);

        /// <summary>
        /// The header declares XML in UTF-8, but the bytes are written exactly as given, so the
        /// caller must pass UTF-8 encoded data. Closing OutputStream ends the response.
        /// </summary>
        public void Repondre(HttpListenerContext contexte, byte[] reponse) {
            contexte.Response.ContentType = "text/xml";
            contexte.Response.ContentEncoding = Encoding.UTF8;
            contexte.Response.ContentLength64 = reponse.Length;
            contexte.Response.OutputStream.Write(reponse, 0, reponse.Length);
            contexte.Response.OutputStream.Close();
        }
    }
}
