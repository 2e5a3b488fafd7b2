/*
 * Lays out a row of buttons from the left or right edge of their container. The constructor wraps
 * each button, with null entries acting as separators, and hooks the enclosing Fenetre or Panneau
 * Load event so layout runs once if nothing ran it earlier. Visibles and Actifs change button
 * state and then run Positionner again, which packs the displayable buttons and moves the rest
 * off-screen.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Welteria.Tools;

namespace Zalsalio
{
    public class BarreBoutons
    {
        public static bool VoirInactifsDefaut { get; set; }
        public static int LargeurSeparateurDefaut { get; set; }
        public static int LargeurIntervalleDefaut { get; set; }

        /// <summary>
        /// Each new bar copies these defaults in its constructor, so later changes do not affect
        /// existing bars.
        /// </summary>
        static BarreBoutons()
        {
            VoirInactifsDefaut = false;
            LargeurSeparateurDefaut = 6;
            LargeurIntervalleDefaut = -1;
        }

        internal bool DepuisGauche { get; private set; }

        private readonly Liste<BarreBouton> _boutons;

        public bool VoirInactifs { get; set; }
        public int LargeurSeparateur { get; set; }
        public int LargeurIntervalle { get; set; }

        public BarreBoutonsSens Sens
        {
            get { return DepuisGauche ? BarreBoutonsSens.DepuisGauche : BarreBoutonsSens.DepuisDroite; }
            set { DepuisGauche = (value == BarreBoutonsSens.DepuisGauche); }
        }

        public BarreBoutons(BarreBoutonsSens sens, params Bouton[] boutons)
        {
            DepuisGauche = sens == BarreBoutonsSens.DepuisGauche;
            _boutons = new Liste<BarreBouton>();
            VoirInactifs = VoirInactifsDefaut;
            LargeurSeparateur = LargeurSeparateurDefaut;
            LargeurIntervalle = LargeurIntervalleDefaut;
            // Reversing a right-hand bar puts the entry nearest the right edge first, so
            // Positionner always walks outward from the anchor.
            foreach (Bouton bouton in sens == BarreBoutonsSens.DepuisGauche ? boutons : boutons.Reverse())
            {
                _boutons.Add(new BarreBouton(this, bouton));
            }
            Control controlFenetre = boutons.FirstOrDefault(b => b != null);
            if (controlFenetre != null)
            {
                // Climbs from the first given button that is not a separator to the ancestor that
                // sits directly inside a Fenetre or Panneau. If neither is found, no Load handler
                // is attached.
                while(controlFenetre.Parent != null && !(controlFenetre.Parent is Fenetre) && !(controlFenetre.Parent is Panneau)) controlFenetre = controlFenetre.Parent;
                if (controlFenetre.Parent is Fenetre)
                {
                    (controlFenetre.Parent as Fenetre).Load += (sender, e) => { if (!_positionnementEffectue) Positionner(); };
                }
                else if (controlFenetre.Parent is Panneau)
                {
                    (controlFenetre.Parent as Panneau).Load += (sender, e) => { if (!_positionnementEffectue) Positionner(); };
                }
            }
        }

        /// <summary>
        /// Compares by reference, so Visibles and Actifs ignore buttons that are not in this bar.
        /// </summary>
        private bool TesterPresence(Bouton bouton)
        {
            foreach(BarreBouton unBouton in _boutons)
            {
                if (unBouton.Bouton == bouton) return true;
            }
            return false;
        }

        private void VisiblesOuActifs(bool visible, bool etat, params Bouton[] boutons)
        {
            bool modif = false;
            foreach (Bouton bouton in boutons)
            {
                if (TesterPresence(bouton))
                {
                    if (visible)
                    {
                        if (bouton.Visible != etat)
                        {
                            bouton.Visible = etat;
                            modif = true;
                        }
                    }
                    else
                    {
                        if (bouton.Enabled != etat)
                        {
                            bouton.Enabled = etat;
                            modif = true;
                        }
                    }
                }
            }
            // Layout runs again only when at least one button actually changed.
            if (modif) Positionner();
        }

        public void Visibles(bool visibles, params Bouton[] boutons)
        {
            VisiblesOuActifs(true, visibles, boutons);
        }

        public void Actifs(bool actifs, params Bouton[] boutons)
        {
            VisiblesOuActifs(false, actifs, boutons);
        }

        public override string ToString()
        {
            ListeString noms = new ListeString();
            foreach (BarreBouton bouton in _boutons)
            {
                noms.Add(bouton.Name);
            }
            return Formateur.Chaine("Barre de boutons {0} contenant [{1}]", DepuisGauche ? "gauche" : "droite", string.Join(", ", noms));
        }

        private bool _positionnementEffectue;

        /// <summary>
        /// Takes the first non-separator button's current edge as the anchor and moves a running
        /// edge, bordCourant, by signed widths. A separator adds width only after a shown button and
        /// only once per run of separators, so leading or doubled separators leave no gap. Example
        /// from the left, with interval -1 and separator 6: A (width 80, X 10) stays at 10 and
        /// bordCourant becomes 89. The separator makes it 95, and B is placed at 95.
        /// </summary>
        public void Positionner()
        {
            _positionnementEffectue = true;
            if (_boutons.Count < 1) return;
            var bordCourant = 0;
            var premierTrouve = false;
            var separateur = false;
            var dessine = false;
            foreach (var bouton in _boutons)
            {
                if (bouton.EstSeparateur)
                {
                    if (!separateur && dessine) bordCourant += bouton.Largeur;
                    separateur = true;
                }
                else
                {
                    if (!premierTrouve)
                    {
                        premierTrouve = true;
                        // The anchor is taken even when this first button is not displayable.
                        bordCourant = bouton.X;
                    }
                    if (bouton.Affichable)
                    {
                        bouton.X = bordCourant;
                        // From the right, Largeur is negative and the interval is negated, so
                        // bordCourant moves leftward.
                        bordCourant += bouton.Largeur + (DepuisGauche ? LargeurIntervalle : -LargeurIntervalle);
                        bouton.Montrer();
                        dessine = true;
                        separateur = false;
                    }
                    else
                    {
                        bouton.Masquer();
                    }
                }
            }
        }

        private class BarreBouton
        {
            private readonly BarreBoutons _barre;

            public bool EstSeparateur { get { return Bouton == null; } }
            public string Name { get { return EstSeparateur ? "Séparateur" : Bouton.Name; } }

            /// <summary>
            /// From the right, X is the right edge. Setting 500 on a button 80 wide puts its left
            /// edge at 420.
            /// </summary>
            public int X
            {
                get { return _barre.DepuisGauche ? Bouton.X : Bouton.X + Bouton.Width; }
                set { Bouton.X = _barre.DepuisGauche ? value : value - Bouton.Width; }
            }

            public int Largeur
            {
                get
                {
                    var largeur = EstSeparateur ? _barre.LargeurSeparateur : Bouton.Width;
                    return _barre.DepuisGauche ? largeur : -largeur;
                }
            }

            /// <summary>
            /// Disabled buttons are laid out only when VoirInactifs is set.
            /// </summary>
            public bool Affichable { get { return Bouton.VisibleTheoriquement() && (_barre.VoirInactifs || Bouton.Enabled); } }
            public Bouton Bouton { get; private set; }
            private Keys _sauveHotKey;

            public BarreBouton(BarreBoutons barre, Bouton bouton)
            {
                _barre = barre;
                Bouton = bouton;
            }

            /// <summary>
            /// Hides the button by moving it 20000 pixels up instead of changing Visible, and
            /// clears its hot key. The -10000 test prevents a second shift, so the saved key is not
            /// overwritten with Keys.None.
            /// </summary>
            public void Masquer()
            {
                if (Bouton != null && Bouton.Y > -10000)
                {
                    Bouton.Y -= 20000;
                    _sauveHotKey = Bouton.HotKey;
                    Bouton.HotKey = Keys.None;
                }
            }

            /// <summary>
            /// Acts only on a button that Masquer shifted, and restores its saved hot key.
            /// </summary>
            public void Montrer()
            {
                if (Bouton != null && Bouton.Y < -10000)
                {
                    Bouton.Y += 20000;
                    Bouton.HotKey = _sauveHotKey;
                }
            }
        }
    }
}
