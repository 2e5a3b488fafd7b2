/*
 * Sends HTTP GET and POST requests with HttpWebRequest, either blocking (ExecuterRequete) or
 * through a worker thread and asynchronous callbacks that a polling loop watches
 * (ExecuterRequeteAsync). An empty message means GET and any other message means POST. Proxy,
 * timeouts, content type, tracing and tolerated certificate errors are static, so they are shared
 * by every instance. Each instance keeps the text, bytes and error message of its last request.
 * When tracing is on, TracerEcrire names a file for each request and writes the response to that
 * same file. The asynchronous path passes all its state through one HttpRequeteData object, which
 * the worker thread, the callbacks and the progress delegate all read and write.
 */
namespace Welteria.Tools {
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading;


    public class Http {
        /// <summary>
        /// The values are distinct powers of two, so they can be combined in
        /// ErreurCertificatIgnore. AucuneErreur (0) tolerates no error.
        /// </summary>
        public enum ErreurCertificat {
            AucuneErreur = 0,
            NonDisponible = 1,
            Expire = 2,
            NomIncorrect = 4,
            Revoque = 8,
            RacineNonConnue = 16,
            AutreErreur = 32
        }
        public enum ProxyModes {
            Aucun,
            Automatique,
            Specifique
        }

        public static bool TracesActives { get; set; }
        /// <summary>
        /// This is a static field rather than a property, and it applies to every POST made by
        /// every instance.
        /// </summary>
        public static string ContentType = "application/x-www-form-urlencoded";
        public static string TracesPrefixe { get; set; }
        public static int TracesNb { get; set; }
        public static int Timeout { get; set; }
        public static int ReadWriteTimeout { get; set; }
        public static ProxyModes ProxyMode { get; set; }
        public static IWebProxy WebProxy { get; set; }
        /// <summary>
        /// Each bit set here is a certificate problem that VerifierCertificat accepts instead of
        /// rejecting the connection.
        /// </summary>
        public static ErreurCertificat ErreurCertificatIgnore { get; set; }
        public string Reponse { get; private set; }
        public byte[] ReponseOctets { get; private set; }
        public string MsgErreur { get; private set; }

        /// <summary>
        /// This counter numbers trace files across all instances.
        /// </summary>
        private static int _tracesId;
        /// <summary>
        /// This holds the trace file of the most recent request from any instance. The next
        /// response trace writes to it, so requests that overlap write their responses to whichever
        /// file was named last.
        /// </summary>
        private static string _tracesFichier;
        /// <summary>
        /// This holds the current asynchronous request of this instance; each new asynchronous call
        /// replaces it.
        /// </summary>
        private HttpRequeteData _requeteData;

        /// <summary>
        /// The defaults are 30 s to wait for the response, 5 min for reading and writing, ten trace
        /// files kept, and the automatic system proxy.
        /// </summary>
        static Http() {
            Timeout = 30000;
            ReadWriteTimeout = 300000;
            TracesNb = 10;
            TracesPrefixe = "http_";
            UtiliserProxyDefaut();
        }

        public static void UtiliserProxyAucun() {
            WebProxy = null;
            ProxyMode = ProxyModes.Aucun;
        }

        public static void UtiliserProxyDefaut() {
            WebProxy = WebRequest.GetSystemWebProxy();
            // The system proxy authenticates with the credentials of the current security context.
            WebProxy.Credentials = CredentialCache.DefaultCredentials;
            ProxyMode = ProxyModes.Automatique;
        }

        public static void UtiliserProxyInfo(string url, int port = 80, string domaine = "", string login = "", string password = "") {
            // The address is built as "url:port", and true bypasses the proxy for local addresses.
            WebProxy web = new WebProxy(Formateur.Chaine("{0}:{1}", url, port), true);
            web.Credentials = new NetworkCredential(login, password, domaine);
            WebProxy = web;
            ProxyMode = ProxyModes.Specifique;
        }

        /// <summary>
        /// Any enum value not listed leaves the current proxy settings unchanged.
        /// </summary>
        public static void UtiliserProxy(ProxyModes mode, string url = "", int port = 80, string domaine = "", string login = "", string password = "") {
            switch (mode) {
                case ProxyModes.Aucun:
                    UtiliserProxyAucun();
                    break;

                case ProxyModes.Automatique:
                    UtiliserProxyDefaut();
                    break;

                case ProxyModes.Specifique:
                    UtiliserProxyInfo(url, port, domaine, login, password);
                    break;
            }
        }

        private void TracerEcrire(bool estDemande, HttpWebRequest requete, string message) {
            const string SYMBOLE = "_trc_";

            // Tracing returns silently when it is off or when no trace directory is set.
            if (!TracesActives || Trc.RepTrc == string.Empty) {
                return;
            }

            try {
                if (estDemande) {
                    // On cherche les fichiers de traces les plus anciens et on les supprime
                    Repertoire repertoire = new Repertoire(Trc.RepTrc);
                    // Before a request is traced, the files matching SYMBOLE followed by the
                    // prefix are listed. More than TracesNb + 4 files stops tracing with an error
                    // dialog. Otherwise the list is sorted by name and the first Length - TracesNb
                    // + 1 files are deleted: with TracesNb = 10 and 12 files, three are removed.
                    string[] sNomFichiers = repertoire.RecupererFichiers(Formateur.Chaine("{0}{1}*", SYMBOLE, TracesPrefixe), true);
                    if (sNomFichiers.Length > TracesNb + 4) {
                        Dialogue.Erreur("Trop de fichiers de traces sont présents", "Veuillez effacer les fichiers inutiles dans", TracesPrefixe);
                        return;
                    } else {
                        Array.Sort(sNomFichiers);
                        for (int i = 0; i < sNomFichiers.Length - TracesNb + 1; i++) {
                            Fichier.Supprimer(sNomFichiers[i], true);
                        }
                    }
                }

                // On construit l'entête du message
                if (estDemande) {
                    _tracesId += 1;
                    // A new request gets a new file name made from the prefix, the current time
                    // and the incremented counter. A response trace must therefore follow a
                    // request trace, because it reuses this name.
                    _tracesFichier = Formateur.Chaine("{0}{1}_{2}.txt", TracesPrefixe, ExtensionDateTime.VersNomFichier(DateHeure.Maintenant, true), ExtensionInt.VersChaineAvecZero(_tracesId, 5));
                }

                // On écrit le message dans la trace
                if (estDemande) {
                    // A GET trace records only the URL and the method; other methods also record
                    // the body.
                    message = Formateur.Chaine("URL : {0}{RC2}Méthode : {1}{2}", requete.RequestUri.AbsoluteUri, requete.Method, (requete.Method == "GET" ? string.Empty : Formateur.Chaine("{RC2}Message :{RC2}{0}", message)));
                    Fichier.EcrireTout(Repertoire.Completer(Trc.RepTrc) + _tracesFichier, message);
                } else {
                    message = Formateur.Chaine("{RC2}Réponse :{RC2}{0}", message);
                    Fichier.Ecrire(Repertoire.Completer(Trc.RepTrc) + _tracesFichier, message);
                }
            } catch (Exception ex) {
                // Tracing errors never fail the request. They are swallowed unless
                // Projet.EnModeTest is set, in which case they are shown in a dialog.
                if (Projet.EnModeTest) {
                    Dialogue.Erreur(Formateur.Chaine("Erreur lors de l'écriture d'une trace.{RC}{0}{RC2}La trace était :{RC}{1}", ex.Message, message));
                }
            }
        }

        /// <summary>
        /// Returns true only once the whole response has been read. On any exception, MsgErreur
        /// holds the message, ReponseOctets stays empty and Reponse keeps its earlier value.
        /// </summary>
        private bool ExecuterRequete(string url, string message) {
            const int BUFFER_SIZE = HttpRequeteData.BUFFER_SIZE;
            MsgErreur = string.Empty;
            ReponseOctets = new byte[0];
            bool ok = false;

            // Create is called outside the try, so a malformed URL throws to the caller instead of
            // setting MsgErreur. A non-HTTP scheme gives null, and the following line fails inside
            // the try.
            HttpWebRequest requete = WebRequest.Create(url) as HttpWebRequest;
            try {
                requete.Proxy = WebProxy;
                requete.Timeout = Timeout;
                requete.ReadWriteTimeout = ReadWriteTimeout;
                requete.Referer = string.Empty;
                requete.KeepAlive = false; // une connexion par requête (MaxIdleTime à 0 annule la requête sous Mono)
                if (url.Gauche(5).Minuscule() == "https") {
                    // ServerCertificateValidationCallback is static on ServicePointManager, so
                    // once it is set it applies to every later HTTPS request in the process.
                    ServicePointManager.ServerCertificateValidationCallback = VerifierCertificat;
                }
                if (message == string.Empty) {
                    requete.Method = "GET";
                    TracerEcrire(true, requete, string.Empty);
                } else {
                    requete.Method = "POST";
                    requete.ContentType = ContentType;
                    // Code page 1252 is a single-byte encoding, so this character count matches
                    // the bytes written for characters it can encode.
                    requete.ContentLength = message.Length;
                    TracerEcrire(true, requete, message);
                    using (StreamWriter dataStream = new StreamWriter(requete.GetRequestStream(), Encoding.GetEncoding(1252))) {
                        dataStream.Write(message);
                        dataStream.Flush();
                    }
                }

                byte[] buffer = new byte[BUFFER_SIZE];
                int nbOctets = 0;
                using (WebResponse response = requete.GetResponse()) {
                    using (Stream reponseStream = response.GetResponseStream()) {
                        using (BinaryReader binReader = new BinaryReader(reponseStream)) {
                            using (MemoryStream memStream = new MemoryStream()) {
                                using (BinaryWriter binWriter = new BinaryWriter(memStream)) {
                                    while (true) {
                                        // The body is copied in BUFFER_SIZE chunks until Read
                                        // returns 0, so the whole response is held in memory.
                                        nbOctets = binReader.Read(buffer, 0, BUFFER_SIZE);
                                        if (nbOctets <= 0) {
                                            break;
                                        }
                                        binWriter.Write(buffer, 0, nbOctets);
                                    }
                                    ReponseOctets = memStream.ToArray();
                                }
                            }
                        }
                    }
                }
                ok = true;
                // The bytes are decoded with code page 1252 through ToBinaryString; the charset
                // sent by the server is not consulted.
                Reponse = ReponseOctets.ToBinaryString(Encoding.GetEncoding(1252));
                TracerEcrire(false, requete, Reponse);
            } catch (Exception ex) {
                MsgErreur = ex.Message;
            }
            return ok;
        }

        /// <summary>
        /// Each SslPolicyErrors flag that is present rejects the certificate unless its matching
        /// bit is set in ErreurCertificatIgnore. For example, with Expire | RacineNonConnue (18),
        /// an expired certificate with an unknown root passes, but a name mismatch is still
        /// rejected.
        /// </summary>
        private bool VerifierCertificat(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) > 0) {
                if ((ErreurCertificatIgnore & ErreurCertificat.NonDisponible) == 0) {
                    return false;
                }
            }
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) > 0) {
                if ((ErreurCertificatIgnore & ErreurCertificat.NomIncorrect) == 0) {
                    return false;
                }
            }
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) > 0) {
                // For chain errors, each element is checked on its first status only, and elements
                // with no status are skipped.
                foreach (X509ChainElement chainElement in chain.ChainElements) {
                    if (chainElement.ChainElementStatus.Length == 0) {
                        continue;
                    }
                    switch (chainElement.ChainElementStatus[0].Status) {
                        case X509ChainStatusFlags.NotTimeNested:
                        case X509ChainStatusFlags.NotTimeValid:
                        case X509ChainStatusFlags.CtlNotTimeValid:
                            if ((ErreurCertificatIgnore & ErreurCertificat.Expire) == 0) {
                                return false;
                            }
                            break;
                        case X509ChainStatusFlags.UntrustedRoot:
                            if ((ErreurCertificatIgnore & ErreurCertificat.RacineNonConnue) == 0) {
                                return false;
                            }
                            break;
                        case X509ChainStatusFlags.Revoked:
                        case X509ChainStatusFlags.RevocationStatusUnknown:
                        case X509ChainStatusFlags.OfflineRevocation:
                            if ((ErreurCertificatIgnore & ErreurCertificat.Revoque) == 0) {
                                return false;
                            }
                            break;
                        default:
                            // Any status not listed above depends on the AutreErreur bit.
                            if ((ErreurCertificatIgnore & ErreurCertificat.AutreErreur) == 0) {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }

        public bool ExecuterRequeteGet(string url) {
            return ExecuterRequete(url, string.Empty);
        }

        public bool ExecuterRequetePost(string url, string message) {
            return ExecuterRequete(url, message);
        }

        /// <summary>
        /// Despite the name, this call blocks until the request ends, calling progressDelegate
        /// every 50 ms in the meantime.
        /// </summary>
        public bool ExecuterRequeteGetAsync(string url, HttpProgressDelegate progressDelegate) {
            return ExecuterRequeteAsync(url, string.Empty, progressDelegate);
        }

        public bool ExecuterRequetePostAsync(string url, string message, HttpProgressDelegate progressDelegate) {
            return ExecuterRequeteAsync(url, message, progressDelegate);
        }

        /// <summary>
        /// Runs once on the thread pool. timeOutAtteint is true when Timeout elapsed before the
        /// response arrived; setting Abandon then ends the polling loop and Abort cancels the
        /// request. When it is false the response came in time and nothing happens.
        /// </summary>
        private void TimeoutCallback(object requeteData, bool timeOutAtteint) {
            if (!timeOutAtteint) {
                return;
            }
            HttpRequeteData data = (HttpRequeteData)requeteData;
            data.Abandon = true;
            data.Requete.Abort();
        }

        /// <summary>
        /// frequence is the polling interval in milliseconds. The result is Fin, which is true only
        /// when ReadCallBack reached the end of the response stream.
        /// </summary>
        private bool ExecuterRequeteAsync(string url, string message, HttpProgressDelegate fonctionProgression = null, int frequence = 50) {
            try {
                MsgErreur = string.Empty;
                // Reponse is cleared first so that a failed call leaves no earlier text;
                // ReponseOctets is not used on this path.
                Reponse = string.Empty;
                HttpWebRequest requete = WebRequest.Create(url) as HttpWebRequest;
                requete.Proxy = WebProxy;
                requete.Timeout = Timeout;
                requete.ReadWriteTimeout = ReadWriteTimeout;
                requete.Referer = string.Empty;
                requete.KeepAlive = false; // une connexion par requête (MaxIdleTime à 0 annule la requête sous Mono)
                if (url.Gauche(5).Minuscule() == "https") {
                    ServicePointManager.ServerCertificateValidationCallback = VerifierCertificat;
                }
                _requeteData = new HttpRequeteData {
                    Message = message,
                    Url = url,
                    Requete = requete,
#region DELEGUE
                    Http = this,
                    ProgressDelegate = fonctionProgression,
#endregion
                    Etape = HttpEtape.Initialisation,
                    Ok = false,
                    Abandon = false,
                    Fin = false
                };

                // The worker sends the body and starts BeginGetResponse. Its callbacks then fill
                // ReponseBuilder on thread-pool threads while this thread polls.
                Thread httpThread = new Thread(new ThreadStart(ExecuterRequeteAsyncThread));
                httpThread.Start();

                // The loop ends when Abandon or Fin is set by the worker, the callbacks, the
                // timeout, or the delegate itself. Abandon has a public setter, so the delegate
                // can cancel, and this method then aborts the request.
                while ((!_requeteData.Abandon) && (!_requeteData.Fin)) {
                    Thread.Sleep(frequence);
                    if (fonctionProgression != null) {
                        fonctionProgression(_requeteData);
                        if (_requeteData.Abandon) {
                            _requeteData.Requete.Abort();
                        }
                    }
                }
                if (fonctionProgression != null) {
                    // One last call lets the delegate see the final state after the loop exits.
                    fonctionProgression(_requeteData);
                }
                // Text already received is kept even after Abandon, so Reponse can hold a partial
                // body when the call returns false.
                Reponse = _requeteData.ReponseBuilder.ToString();
                TracerEcrire(false, requete, Reponse);
                _requeteData.Ok = _requeteData.Fin;
                return _requeteData.Ok;
            } catch (Exception ex) {
                MsgErreur = Formateur.Chaine("{0} [Http.ExecuterRequeteAsync]", ex.Message);
                return false;
            }
        }

        private void ExecuterRequeteAsyncThread() {
            // Runs on its own thread and reads and writes the shared _requeteData.
            HttpWebRequest requete = _requeteData.Requete;
            try {
                if (_requeteData.Message == string.Empty) {
                    requete.Method = "GET";
                    TracerEcrire(true, requete, string.Empty);
                } else {
                    requete.Method = "POST";
                    requete.ContentType = ContentType;
                    requete.ContentLength = _requeteData.Message.Length;
                    TracerEcrire(true, requete, _requeteData.Message);
                    _requeteData.EnvoiTailleTotale = _requeteData.Message.Length;
                    int nb = 0;
                    _requeteData.Etape = HttpEtape.Emission;
                    using (Stream stream = requete.GetRequestStream()) {
                        // The message is sent in 4096-character pieces. EnvoiTailleEcrite is
                        // updated after each one so the progress delegate can follow the upload
                        // while Etape is Emission.
                        while (nb < _requeteData.Message.Length) {
                            byte[] data = _requeteData.Message.Partie(nb, 4096).ToByteArray(null);
                            stream.Write(data, 0, data.Length);
                            nb += data.Length;
                            stream.Flush();
                            _requeteData.EnvoiTailleEcrite = nb;
                        }
                    }
                }
                TracerEcrire(true, requete, _requeteData.Message);
                // BeginGetResponse returns immediately. HttpWebRequest.Timeout does not apply to
                // asynchronous requests, so the wait registered on the result's handle calls
                // TimeoutCallback once after Timeout ms unless the response arrives first.
                IAsyncResult res = requete.BeginGetResponse(new AsyncCallback(ReponseCallback), _requeteData);
                ThreadPool.RegisterWaitForSingleObject(res.AsyncWaitHandle, new WaitOrTimerCallback(TimeoutCallback), _requeteData, Timeout, true);
            } catch (Exception ex) {
                TracerEcrire(false, requete, Formateur.Chaine("Erreur rencontrée :{RC}{0}{RC}{RC}Pile d'exécution :{RC}{1}", ex.Message, ex.StackTrace));
                Reponse = string.Empty;
                MsgErreur = Formateur.Chaine("{0} [Http.ExecuterRequeteAsyncThread]", ex.Message);
                // Setting Abandon is what lets the polling loop in ExecuterRequeteAsync exit after
                // a failure on this thread.
                _requeteData.Abandon = true;
            }
        }

        private void ReponseCallback(IAsyncResult asyncResult) {
            // Runs on a thread-pool thread once the response headers arrive.
            HttpRequeteData requeteData = asyncResult.AsyncState as HttpRequeteData;
            HttpWebRequest requete = requeteData.Requete;
            try {
                HttpWebResponse reponse = requete.EndGetResponse(asyncResult) as HttpWebResponse;
                requeteData.ReponseStream = reponse.GetResponseStream();
                // HttpWebResponse reports -1 here when the server sends no Content-Length.
                requeteData.ReponseTailleTotale = reponse.ContentLength;
                requeteData.Etape = HttpEtape.Reception;
                // Starts the chain of reads; each ReadCallBack starts the next one.
                requeteData.ReponseStream.BeginRead(requeteData.Buffer, 0, HttpRequeteData.BUFFER_SIZE, new AsyncCallback(ReadCallBack), requeteData);
            } catch (Exception ex) {
                requeteData.Abandon = true;
                MsgErreur = Formateur.Chaine("{0} [Http.ReponseCallback]", ex.Message);
            }
        }

        /// <summary>
        /// Each completed read adds its decoded chunk and starts the next read. A read of 0 bytes
        /// closes the stream and sets Fin, which ends the polling loop with success.
        /// </summary>
        private void ReadCallBack(IAsyncResult asyncResult) {
            HttpRequeteData requeteData = asyncResult.AsyncState as HttpRequeteData;
            int nbOctetsLus = 0;
            try {
                Stream stream = requeteData.ReponseStream;
                nbOctetsLus = stream.EndRead(asyncResult);
                if (nbOctetsLus > 0) {
                    requeteData.ReponseTailleLue += nbOctetsLus;
                    // Code page 1252 maps each byte to one character, so decoding each chunk
                    // separately cannot split a character.
                    requeteData.ReponseBuilder.Append(Encoding.GetEncoding(1252).GetString(requeteData.Buffer, 0, nbOctetsLus));
                    stream.BeginRead(requeteData.Buffer, 0, HttpRequeteData.BUFFER_SIZE, new AsyncCallback(ReadCallBack), requeteData);
                } else {
                    stream.Close();
                    requeteData.Fin = true;
                }
            } catch (Exception ex) {
                requeteData.Abandon = true;
                MsgErreur = Formateur.Chaine("{0} [Http.ReadCallBack]", ex.Message);
            }
        }
    }

    /// <summary>
    /// Holds the state of one asynchronous request, shared by the worker thread, the callbacks and
    /// the progress delegate. The delegate can read the sizes and the stage, and it can set Abandon
    /// to cancel.
    /// </summary>
    public class HttpRequeteData {
        /// <summary>
        /// This chunk size is used both by the blocking read loop and by each asynchronous read.
        /// </summary>
        internal const int BUFFER_SIZE = 215;

        public Http Http { get; internal set; }
        internal HttpWebRequest Requete { get; set; }
        internal byte[] Buffer { get; set; }
        internal StringBuilder ReponseBuilder { get; set; }
        internal Stream ReponseStream { get; set; }
        public string Url { get; internal set; }
        public string Message { get; internal set; }
        public HttpProgressDelegate ProgressDelegate { get; internal set; }
        public long EnvoiTailleTotale { get; internal set; }
        public long EnvoiTailleEcrite { get; internal set; }
        /// <summary>
        /// This is -1 when the server gave no length.
        /// </summary>
        public long ReponseTailleTotale { get; internal set; }
        public long ReponseTailleLue { get; internal set; }
        public HttpEtape Etape { get; internal set; }
        public bool Abandon { get; set; }
        public bool Fin { get; internal set; }
        public bool Ok { get; internal set; }

        public HttpRequeteData() {
            Buffer = new byte[BUFFER_SIZE];
            ReponseBuilder = new StringBuilder();
        }
    }
}
