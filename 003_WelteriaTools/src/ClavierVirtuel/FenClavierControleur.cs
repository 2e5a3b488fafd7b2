/*
 * Shows and hides one on-screen keyboard window at a time for whichever control asks for it.
 * Requests are debounced through two 250 ms timers, so a hide quickly followed by a show (or the
 * reverse) cancels out. Montrer and Cacher only record state and start a timer, and the tick
 * handlers do the real work. When the requesting control sits on a different form than last time,
 * the keyboard window is rebuilt at the old window's bounds. Static fields hold the current
 * control, the numeric mode and whether the keyboard is shown.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Welteria.Tools.ClavierVirtuel
{
    public static class FenClavierControleur
    {
        static Form _fenetrePrecedente;
        static FenClavier _fenClavier;
        static Control _clavierControleAssocie;

        static bool _clavierNumerique;
        static bool _clavierEstAffiche;

        static Timer _timerMontre;
        static Timer _timerCache;

        internal static Control ClavierControleAssocie
        {
            get { return _clavierControleAssocie; }
            set { _clavierControleAssocie = value; }
        }

        static FenClavierControleur()
        {
            _fenClavier = null;
            _fenetrePrecedente = null;
            _timerMontre = new Timer();
            _timerMontre.Interval = 250;
            _timerMontre.Tick += (sender, e) => { MontrerVraiment(); };
            _timerCache = new Timer();
            _timerCache.Interval = 250;
            _timerCache.Tick += (sender, e) => { CacherVraiment(); };
        }

        public static void Montrer(Control controleAssocie, bool numerique)
        {
            _timerCache.Stop();
            _clavierNumerique = numerique;
            _clavierControleAssocie = controleAssocie;
            _timerMontre.Start();
        }

        private static void MontrerVraiment()
        {
            // Stopped first so that the repeating Forms timer acts only once per Montrer call.
            _timerMontre.Stop();
            // The control may have been cleared, disabled or hidden during the 250 ms delay; in
            // that case nothing is shown and the shown flag stays as it was.
            if (_clavierControleAssocie == null || !ClavierControleAssocie.Enabled || !ClavierControleAssocie.Visible) return;

            ClavierEcranBounds = Screen.GetBounds(_clavierControleAssocie);

            if (_fenetrePrecedente != ClavierControleAssocie.FindForm())
            {
                _fenetrePrecedente = _clavierControleAssocie.FindForm();

                if (_fenClavier == null)
                {
                    _fenClavier = new FenClavier();
                    _fenClavier.Show();
                }
                else
                {
                    Rectangle r = _fenClavier.Bounds;

                    // The new window is shown at the old bounds before the old one is closed and
                    // disposed, so a keyboard stays visible during the swap.
                    FenClavier nouvelleFenClavier = new FenClavier();
                    nouvelleFenClavier.Show();
                    nouvelleFenClavier.Bounds = r;
                    nouvelleFenClavier.Visible = true;
                    nouvelleFenClavier.Refresh();

                    _fenClavier.Close();
                    _fenClavier.Dispose();
                    _fenClavier = nouvelleFenClavier;
                }
            }

            // Repositioned only on the move from hidden to shown; further Montrer calls while
            // shown just update the numeric mode.
            if (!_clavierEstAffiche) _fenClavier.Positionner(false, false);
            _fenClavier.Touche123Actif = _clavierNumerique;
            _clavierEstAffiche = true;
        }

        public static void Cacher()
        {
            _timerMontre.Stop();
            _timerCache.Start(); 
        }

        private static void CacherVraiment()
        {
            _timerCache.Stop();
            if (_fenClavier != null && _clavierEstAffiche) _fenClavier.Positionner(false, true);
            _clavierEstAffiche = false;
        }

        internal static Rectangle ClavierEcranBounds;
    }
}
