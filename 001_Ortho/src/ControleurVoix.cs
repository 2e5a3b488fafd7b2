/*
 * Speaks phrases on a dedicated worker thread and animates the on-screen face while speech plays.
 * Prononcer hands a phrase to the worker through a field guarded by _phraseLock; the worker polls
 * that field, reselects the voice if the setting changed, and speaks synchronously while holding
 * the lock. A Windows Forms timer ticking every 25 ms watches the synthesizer's state, flips the
 * mouth while it is speaking, and restores EtatSmileyFinal afterwards.
 */
using System;
using System.Speech.Synthesis;
using System.Threading;
using Welteria.Tools;
using Ortho.Metier;
using Ortho.Properties;

namespace Ortho
{
    public class ControleurVoix
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurVoix _instance;

        private readonly object _phraseLock = new object();
        private readonly SpeechSynthesizer _speechSynthesizer;
        private bool _exceptionSignalee;
        private readonly Thread _threadVoix;
        private string _phraseEnAttente;
        private readonly System.Windows.Forms.Timer _timerLevres;
        private string _syntheseNomVoix;
        private int _levresDelai;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurVoix Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurVoix();
                    }
                }
                return _instance;
            }
        }

        public bool Ready => _speechSynthesizer.State == SynthesizerState.Ready;

        public EtatSmiley EtatSmileyFinal { get; set; }

        #endregion

        #region Constructeur

        private ControleurVoix()
        {
            _syntheseNomVoix = null;
            _speechSynthesizer = new SpeechSynthesizer();
            EtatSmileyFinal = EtatSmiley.SmileyMoyenNonOuvreDeux;
            _threadVoix = new Thread(PrononcerThread);
            _threadVoix.Start();
            _timerLevres = new System.Windows.Forms.Timer
                               {
                                   Interval = 25
                               };
            _timerLevres.Tick += (sender, e) => BougerLevres();
            _timerLevres.Start();
        }

        #endregion

        #region Méthodes

        public Liste<VoiceInfo> ListerVoix()
        {
            var liste = new Liste<VoiceInfo>();
            foreach (var voixInstallee in _speechSynthesizer.GetInstalledVoices())
                liste.Add(voixInstallee.VoiceInfo);
            return liste;
        }

        public bool TesterVoix(string nomVoix)
        {
            foreach (var voix in ListerVoix())
                if (voix.Name == nomVoix)
                    return true;
            return false;
        }

        /// <summary>
        /// Reselects the voice only when the configured name differs from the last one tried. The
        /// name is recorded before SelectVoice, so a failing name is not retried until the setting
        /// changes, and the error is shown only once for the controller's whole life.
        /// </summary>
        private void InitialiserSyntheseVocale()
        {
            // Comparaison
            var syntheseNomVoix = ControleurParametres.Instance.SyntheseNomVoix;
            if (_syntheseNomVoix == syntheseNomVoix)
                return;
            _syntheseNomVoix = syntheseNomVoix;

            // Chargement nouvelle voix 
            try
            {
                _speechSynthesizer.SelectVoice(syntheseNomVoix);
            }
            catch (Exception e)
            {
                if (!_exceptionSignalee)
                {
                    ControleurPrincipal.Erreur(Txt.VoixErreurInitialisation.Chaine(syntheseNomVoix, e.Message));
                    _exceptionSignalee = true;
                }
            }
        }

        /// <summary>
        /// Waits while the synthesizer is not Ready, pumping UI events so the window and the lip
        /// timer keep running. The first 50 ms sleep gives the worker, which polls every 50 ms, a
        /// chance to start speaking, because until then the state still reads Ready.
        /// </summary>
        public void AttendreFinPhrase()
        {
            Thread.Sleep(50);
            while (!Ready)
                Projet.TraiterEvenements();
        }

        /// <summary>
        /// Only one phrase waits at a time; a newer call overwrites one not yet taken. Because the
        /// worker holds _phraseLock for the whole of Speak, this call blocks until the current
        /// phrase has finished.
        /// </summary>
        public void Prononcer(string phrase)
        {
            lock (_phraseLock)
                _phraseEnAttente = phrase;
            Thread.Sleep(100);
        }

        public void Interrompre()
        {
            _speechSynthesizer.SpeakAsyncCancelAll();
        }

        private void PrononcerThread()
        {
            while (true)
            {
                // This unlocked check only decides whether to sleep; the phrase is read and
                // cleared under the lock.
                if (_phraseEnAttente == null)
                    Thread.Sleep(50);
                else
                {
                    lock (_phraseLock)
                    {
                        InitialiserSyntheseVocale();
                        if (_speechSynthesizer == null)
                            break;
                        try
                        {
                            _speechSynthesizer.Speak(_phraseEnAttente);
                        }
                        catch
                        {
                            // Nécessaire dans le cas où le processus est terminé brutalement
                        }
                        _phraseEnAttente = null;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each 25 ms tick. While speaking, _levresDelai counts ticks down; at zero, a
        /// Hasard.Entier(10) draw below 3 holds the mouth for 3 more ticks, and otherwise the mouth
        /// toggles and waits 1 tick. So a toggle comes every second tick, about 50 ms, with
        /// occasional four-tick pauses.
        /// </summary>
        private void BougerLevres()
        {
            if (_speechSynthesizer.State == SynthesizerState.Speaking)
            {
                if (_levresDelai > 0)
                    _levresDelai--;
                else
                {
                    if (Hasard.Entier(10) < 3)
                        _levresDelai = 3;
                    else
                    {
                        var etatSmiley = ControleurJeu.Instance.EtatSmiley;
                        if (etatSmiley == EtatSmiley.SmileyMoyenNonOuvreDeux)
                        {
                            ControleurJeu.Instance.EtatSmiley = EtatSmiley.SmileyMoyenEtOuvre;
                            _levresDelai = 1;
                        }
                        else
                        {
                            ControleurJeu.Instance.EtatSmiley = EtatSmiley.SmileyMoyenNonOuvreDeux;
                            _levresDelai = 1;
                        }
                    }
                }
            }
            else
            {
                // Written only when it differs, so idle ticks do not keep resetting the face.
                if (ControleurJeu.Instance.EtatSmiley != EtatSmileyFinal)
                    ControleurJeu.Instance.EtatSmiley = EtatSmileyFinal;
            }
        }

        #endregion
    }
}
