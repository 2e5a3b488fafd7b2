/*
 * Shows the Welteria.Tools controls in a real form and drives them as a user would. It calls
 * protected On… methods from small test subclasses, lets pending messages run with
 * Application.DoEvents, and sends real mouse events through Programme.Xdotool. xUnit builds a new
 * instance for each test, so every test gets its own form and the French culture set by the
 * constructor. Dispose then disposes the form and puts the previous culture back. The collection
 * attribute keeps these tests from running at the same time as other tests of that collection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Welteria.Tools;
using Welteria.Tools.ClavierVirtuel;
using Xunit;

namespace Ortho.Tests.Outils
{
    /// <summary>Contrôles de la bibliothèque dans une fenêtre affichée (sous Xvfb)</summary>
    [Collection("Affichage")]
    public class ControlesTests : IDisposable
    {
        /// <summary>
        /// One form per test instance; Afficher adds each test's controls to it.
        /// </summary>
        private readonly Form _fenetre = new Form();
        /// <summary>
        /// Captured before the constructor changes it, so Dispose can restore it.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public ControlesTests()
        {
            // Formats and parsed texts below, such as decimal commas and day/month order, rely on
            // the French culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
        }

        public void Dispose()
        {
            _fenetre.Dispose();
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        private T Afficher<T>(T controle, params Control[] autres) where T : Control
        {
            // Every control passed is added to the same form, which lets tests add a spare TextBox
            // to move the focus to.
            _fenetre.Controls.Add(controle);
            foreach (Control autre in autres) _fenetre.Controls.Add(autre);
            _fenetre.Show();
            // Lets pending messages run so handles, layout and focus are in place before the test
            // reads the control.
            Application.DoEvents();
            return controle;
        }

        /// <summary>Traite les messages jusqu'à ce que la condition soit vraie (2 s au plus)</summary>
        private static bool Attendre(Func<bool> condition)
        {
            var chrono = Stopwatch.StartNew();
            // Polls every 20 ms while letting messages run. The condition is read once more at the
            // end, so a caller can also assert that something did not happen within the 2 s.
            while (!condition() && chrono.ElapsedMilliseconds < 2000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>Saisies dont les touches et la validation sont appelées comme le ferait Windows</summary>
        private class SaisieClavier : Saisie
        {
            /// <summary>
            /// Handled set by the key handler means the key was refused.
            /// </summary>
            public bool Refuse(char touche) { var e = new KeyPressEventArgs(touche); OnKeyPress(e); return e.Handled; }
        }

        private class SaisieHeureClavier : SaisieHeure
        {
            /// <summary>
            /// Each character goes through the control's own key handling, as if typed.
            /// </summary>
            public void Taper(string touches) { foreach (char c in touches) OnKeyPress(new KeyPressEventArgs(c)); }
            /// <summary>
            /// Cancel set by validation means the value was refused.
            /// </summary>
            public bool Refusee() { var e = new CancelEventArgs(); OnValidating(e); return e.Cancel; }
        }

        // ---------------------------------------------------------------- Saisie

        [Fact]
        public void SaisieAppliqueCasseEtFormat()
        {
            // Capital upper-cases only the first letter and lowers the rest.
            var prenom = Afficher(new SaisieClavier { CharacterCasing = Welteria.Tools.CharacterCasing.Capital }, new TextBox());
            prenom.Text = "jEAN-pierre";
            Assert.Equal("Jean-pierre", prenom.Text);
            prenom.CharacterCasing = Welteria.Tools.CharacterCasing.UpperFirstLetterEachWord;
            // Each word, and each part after a hyphen, gets a capital.
            prenom.Text = "jean-pierre dupont";
            Assert.Equal("Jean-Pierre Dupont", prenom.Text);
            prenom.CharacterCasing = Welteria.Tools.CharacterCasing.Numbers;
            // Numbers refuses letters and lets digits through.
            Assert.True(prenom.Refuse('a'));
            Assert.False(prenom.Refuse('7'));
        }

        /// <summary>
        /// The format applies when focus leaves. With "0.00" and the French culture, "12,5" becomes
        /// "12,50"; VideSiZero with no format empties a zero; a text that is not a number is left
        /// as typed.
        /// </summary>
        [Theory]
        [InlineData("0.00", false, "12,5", "12,50")]
        [InlineData(null, true, "0", "")]
        [InlineData("0.00", true, "abc", "abc")]
        public void SaisieFormateEnSortant(string format, bool videSiZero, string texte, string attendu)
        {
            var autre = new TextBox();
            var montant = Afficher(new Saisie { Format = format, VideSiZero = videSiZero }, autre);
            montant.Focus();
            montant.Text = texte;
            // Moving the focus to the other box and letting messages run is what triggers the
            // formatting.
            autre.Focus();
            Application.DoEvents();
            Assert.Equal(attendu, montant.Text);
        }

        [Fact]
        public void SaisieNumeriqueSansBoutons()
        {
            var nombre = Afficher(new SaisieNumerique { Maximum = 100, Value = 42 });
            // Without buttons, the inner TextBox stays visible and shows the value.
            nombre.AvecBoutons = false;
            Assert.False(nombre.AvecBoutons);
            Assert.True(nombre.Controls.OfType<TextBox>().Single().Visible);
            Assert.Equal("42", nombre.Text);
            nombre.AvecBoutons = true;
            Assert.True(nombre.Controls[0].Visible);
        }

        // ---------------------------------------------------------------- SaisieHeure

        [Fact]
        public void SaisieHeureValeurEtTexte()
        {
            var heure = Afficher(new SaisieHeureClavier());
            // Hours and minutes are each shown with two digits.
            heure.Value = new TimeSpan(8, 30, 0);
            Assert.Equal("08:30", heure.Text);
            Assert.Equal(new TimeSpan(8, 30, 0), heure.Value);
            Assert.Equal(8, heure.ValueDateTime.Value.Hour);
            Assert.False(heure.Refusee());
            heure.Value = null;
            Assert.Null(heure.Value);
        }

        /// <summary>
        /// "0930" fills both parts; "9 5" still ends with two digits in each part; "2561" is kept
        /// as typed but fails validation, since hour 25 and minute 61 are out of range.
        /// </summary>
        [Theory]
        [InlineData("0930", "09:30", false)]
        [InlineData("9 5", "09:05", false)]
        [InlineData("2561", "25:61", true)]
        public void SaisieHeureFrappeEtValidation(string touches, string attendu, bool refusee)
        {
            var heure = Afficher(new SaisieHeureClavier(), new TextBox());
            heure.Focus();
            Application.DoEvents();
            // An empty time shows the mask once the control has the focus.
            Assert.Equal("__:__", heure.Text);
            // With no selection, typed keys fill the mask instead of replacing selected text.
            heure.SelectionLength = 0;
            heure.Taper(touches);
            Assert.Equal(refusee, heure.Refusee());
            Assert.Equal(attendu, heure.Text);
        }

        // ---------------------------------------------------------------- SaisieDatePicker

        [Fact]
        public void SaisieDatePickerSuitSonCalendrier()
        {
            var date = Afficher(new SaisieDatePicker());
            int changements = 0;
            date.ValueChanged += (s, e) => changements++;
            // Value keeps only the date, while the inner DatePicker keeps the time given.
            date.Value = new DateTime(2024, 12, 25, 18, 0, 0);
            Assert.Equal(new DateTime(2024, 12, 25), date.Value);
            Assert.Equal(new DateTime(2024, 12, 25, 18, 0, 0), date.DatePicker.Value);
            // The inner text box shows the date in the French day/month/year order.
            Assert.Equal("25/12/2024", date.Controls[0].Controls[0].Text);
            date.DatePicker.Value = new DateTime(2025, 1, 6);
            Assert.Equal(new DateTime(2025, 1, 6), date.Value);
            // One change comes from setting Value and one from the calendar.
            Assert.Equal(2, changements);
            date.Value = null;
            Assert.Null(date.Value);
        }

        [Fact]
        public void SaisieDatePickerHorsBornesEtSaisieTapee()
        {
            var autre = new TextBox();
            var date = Afficher(new SaisieDatePicker(), autre);
            // A date this early is not kept, and today's date is used instead, both in Value and
            // in the calendar.
            date.Value = new DateTime(1850, 3, 1);
            Assert.Equal(DateHeure.Maintenant.Date, date.Value);
            Assert.Equal(DateHeure.Maintenant.Date, date.DatePicker.Value.Date);
            var saisie = date.Controls[0].Controls[0];
            saisie.Focus();
            // Text typed in the inner box reaches the calendar when the focus leaves.
            saisie.Text = "14/07/2024";
            autre.Focus();
            Application.DoEvents();
            Assert.Equal(new DateTime(2024, 7, 14), date.DatePicker.Value);
        }

        // ---------------------------------------------------------------- Table

        public class Mot
        {
            /// <summary>
            /// The column bound through DataPropertyName reads this public property.
            /// </summary>
            public string Texte { get; set; }
        }

        [Fact]
        public void TableSelectionneEtPositionne()
        {
            var mots = new Liste<Mot>();
            foreach (var m in new[] { "arbre", "bateau", "chat", "dune" }) mots.Add(new Mot { Texte = m });
            var table = new Table { Width = 200, Height = 200 };
            var colonne = new DataGridViewTextBoxColumn { DataPropertyName = "Texte" };
            table.Columns.Add(colonne);
            table.DataSource = mots;
            Afficher(table);
            // Selecting by object selects that object's row.
            table.SelectedObject = mots[2];
            Assert.Equal(2, table.SelectedIndex);
            Assert.Same(mots[2], table.SelectedObject);
            // Positioning on "b" lands on "bateau", index 1. "zèbre" sorts after every word and
            // lands on the last row, which becomes selected.
            Assert.Equal(1, table.PositionnerAuMieux(colonne, "b"));
            Assert.Equal(3, table.PositionnerAuMieux(colonne, "zèbre"));
            Assert.Equal(3, table.SelectedIndex);
            // Chercher returns -1 when no row matches.
            Assert.Equal(-1, table.Chercher(colonne, "avion"));
            Assert.Equal(0, table.PositionnerExactement(colonne, "arbre"));
            Assert.Same(mots[0], table.DataBoundItem<Mot>(0));
            // With a null cell in the first row, "b" still lands on index 1.
            table.Rows[0].Cells[0].Value = null;
            Assert.Equal(1, table.PositionnerAuMieux(colonne, "b"));
        }

        [Fact]
        public void TableAjouteDeplaceSupprimeDesLignes()
        {
            var table = new Table { Width = 200, Height = 200 };
            var colonne = new DataGridViewTextBoxColumn();
            table.Columns.Add(colonne);
            Afficher(table);
            int selections = 0;
            table.SelectionChanged += (s, e) => selections++;
            table.AjouterLigne("un");
            table.AjouterLigne("deux");
            // AjouterLigneSelect adds a row and selects it, so the third row, index 2, is
            // selected.
            table.AjouterLigneSelect("trois");
            Assert.Equal(2, table.SelectedIndex);
            // Moving the selected row to the top keeps it selected at its new index.
            table.DeplacerLigne(2, 0);
            Assert.Equal("trois", table.Rows[0].Cells[0].Value);
            Assert.Equal(0, table.SelectedIndex);
            table.SupprimerLigneSelect();
            // Index 9 does not exist; the rows checked next are unchanged by this call.
            table.SupprimerLigne(9);
            Assert.Equal(new[] { "un", "deux" }, table.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            // While paused, a selection change raises no SelectionChanged.
            table.PauseOnSelectionChanged = true;
            int avant = selections;
            table.SelectedIndex = 1;
            Assert.Equal(avant, selections);
        }

        [Fact]
        public void TableColonnesLisentLaLigneSelectionnee()
        {
            var table = new Table { Width = 200, Height = 200 };
            var coche = new ColonneInterrupteur();
            var date = new ColonneDate();
            table.Columns.Add(coche);
            table.Columns.Add(date);
            Afficher(table);
            // Adds one selected row with a checked switch and a date.
            table.AjouterLigneSelect(true, new DateTime(2024, 12, 25));
            Assert.True(coche.Checked);
            // The date column's value is the DateTime's text under the current culture.
            Assert.Equal(new DateTime(2024, 12, 25).ToString(), date.Value);

            var saisie = new ColonneSaisieDate();
            // A date-entry column's cell template must be a CelluleDate: another cell type throws,
            // and a subclass is accepted.
            Assert.Throws<InvalidCastException>(() => saisie.CellTemplate = new DataGridViewTextBoxCell());
            saisie.CellTemplate = new CelluleDateFeriee();
        }

        private class CelluleDateFeriee : CelluleDate
        {
        }

        // ---------------------------------------------------------------- Combo et Interrupteur

        [Fact]
        public void ComboAjouteEtSelectionne()
        {
            var combo = Afficher(new Combo());
            int changements = 0;
            combo.SelectedIndexChanged += (s, e) => changements++;
            var liste = new Liste<string>();
            liste.Add("facile");
            liste.Add("difficile");
            // AjouterLignes takes either a single item or a whole Liste.
            combo.AjouterLignes("aucun");
            combo.AjouterLignes(liste);
            Assert.Equal(ComboBoxStyle.DropDownList, combo.DropDownStyle);
            combo.SelectedIndex = 2;
            // Index 7 does not exist, so the selection stays on index 2.
            combo.SelectedIndex = 7;
            Assert.Equal("difficile", combo.SelectedItem);
            combo.PauseOnSelectedIndexChanged = true;
            combo.SelectedIndex = 0;
            // Only the change to index 2 raised the event: setting 7 changed nothing, and the
            // change to 0 happened while paused.
            Assert.Equal(1, changements);
        }

        [Fact]
        public void InterrupteurCocheSansEvenement()
        {
            var sons = Afficher(new Interrupteur());
            int changements = 0;
            sons.CheckedChanged += (s, e) => changements++;
            // Cocher and Decocher change the state without raising CheckedChanged.
            sons.Cocher();
            sons.Decocher();
            Assert.Equal(0, changements);
            sons.Checked = true;
            Assert.Equal(1, changements);
            // null maps to the indeterminate state and back again.
            sons.ValueThreeState = null;
            Assert.Equal(CheckState.Indeterminate, sons.CheckState);
            Assert.Null(sons.ValueThreeState);
            sons.ValueThreeState = false;
            Assert.False(sons.Checked);
        }

        // ---------------------------------------------------------------- PanneauBarreBoutons

        [Fact]
        public void BarreBoutonsRangeAGaucheEtADroite()
        {
            var barre = new PanneauBarreBoutons { Width = 400, Height = 30 };
            var nouveau = new Bouton { Text = "Nouveau", HotKey = Keys.F2 };
            var modifier = new Bouton { Text = "Modifier" };
            var fermer = new Bouton { Text = "Fermer" };
            var aide = new Bouton { Text = "Aide" };
            var separateur = new BarreBoutonsSeparateur();
            barre.Controls.Add(nouveau);
            barre.Controls.Add(modifier);
            // Buttons added before this separator line up from the left; those after it go to the
            // right side.
            barre.Controls.Add(new BarreBoutonsSeparateur { Type = BarreBoutonsSeparateurType.Droite });
            barre.Controls.Add(aide);
            barre.Controls.Add(separateur);
            barre.Controls.Add(fermer);
            Afficher(barre);
            Assert.Equal(0, nouveau.Left);
            // Neighbouring buttons overlap by one pixel.
            Assert.Equal(nouveau.Right - 1, modifier.Left);
            // The last button sits against the right edge. The separator touches it with no
            // overlap, and the help button overlaps the separator by one pixel.
            Assert.Equal(barre.Width, fermer.Right);
            Assert.Equal(fermer.Left, separateur.Right);
            Assert.Equal(separateur.Left + 1, aide.Right);

            // Hiding a button closes its gap and clears its hotkey; showing it again puts it back
            // in place and restores the hotkey.
            barre.Invisibles(nouveau);
            Assert.Equal(0, modifier.Left);
            Assert.Equal(Keys.None, nouveau.HotKey);
            barre.Visibles(nouveau);
            Assert.Equal(0, nouveau.Top);
            Assert.Equal(Keys.F2, nouveau.HotKey);
            barre.Inactifs(modifier);
            // An inactive button is moved far above the visible area.
            Assert.True(modifier.Top < -10000);
        }

        [Fact]
        public void BarreBoutonsCommenceParUnSeparateur()
        {
            var premier = new Bouton { Text = "Premier", Width = 80 };
            var second = new Bouton { Text = "Second", Width = 80, Left = 300 };
            Afficher(premier, second);
            // null is passed before the buttons; the second button is still placed right after the
            // first, one pixel over it, whatever its starting Left.
            var barre = new Zalsalio.BarreBoutons(Zalsalio.BarreBoutonsSens.DepuisGauche, null, premier, second);
            barre.Positionner();
            Assert.Equal(premier.Right - 1, second.Left);
        }

        // ---------------------------------------------------------------- Boutons

        /// <summary>Bouton dont un second appui (tactile) est simulé comme le ferait Windows</summary>
        private class BoutonTactile : Bouton
        {
            /// <summary>
            /// Raises a left-button press directly, with no matching release.
            /// </summary>
            public void Presser() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)); }
        }

        [Fact]
        public void BoutonRepeteUnClicParAppui()
        {
            // The initial delay is changed after creation, to 1000 ms.
            var bouton = Afficher(new BoutonTactile { RepeteDelaiInitial = 300 });
            bouton.RepeteDelaiInitial = 1000;
            int clics = 0;
            bouton.Click += (s, e) => clics++;
            var centre = bouton.PointToScreen(new System.Drawing.Point(bouton.Width / 2, bouton.Height / 2));
            // A real press through the display: the first click comes while the button is still
            // held down.
            Programme.Xdotool(string.Format("mousemove {0} {1} mousedown 1", centre.X, centre.Y));
            Assert.True(Attendre(() => clics > 0));
            Assert.Equal(1, clics);
            // A second press during the hold, then the release. Attendre then waits the full 2 s,
            // longer than the 1000 ms delay, and must see no more than 2 clicks.
            bouton.Presser();
            Programme.Xdotool("mouseup 1");
            Assert.False(Attendre(() => clics > 2));
        }

        [Fact]
        public void BoutonNinePatchLibereSonFondPrecedent()
        {
            var bouton = Afficher(new BoutonNinePatch());
            // Each read of BackgroundImage builds a new image and disposes the previous one, and
            // reading a property of a disposed System.Drawing image throws ArgumentException.
            var fond = bouton.BackgroundImage;
            Assert.NotSame(fond, bouton.BackgroundImage);
            Assert.Throws<ArgumentException>(() => fond.Width);
        }

        /// <summary>
        /// Each property reads its default value, and ShouldSerializeValue returning false means
        /// the designer writes nothing for it.
        /// </summary>
        [Theory]
        [InlineData(typeof(Fenetre), "Redimensionnable", false)]
        [InlineData(typeof(Fenetre), "ToujoursDisponible", false)]
        [InlineData(typeof(BoutonNinePatch), "NbEtats", 1)]
        public void ProprieteAuDefautDeclareNonSerialisee(Type type, string nom, object valeur)
        {
            using (var composant = (IDisposable)Activator.CreateInstance(type))
            {
                var propriete = TypeDescriptor.GetProperties(composant)[nom];
                Assert.Equal(valeur, propriete.GetValue(composant));
                Assert.False(propriete.ShouldSerializeValue(composant));
            }
        }

        [Fact]
        public void SelecteursNumerotesCommeValeur()
        {
            var choix = new Selecteurs { Text = "Niveau" };
            var facile = new Selecteur { Text = "Facile" };
            var difficile = new Selecteur { Text = "Difficile" };
            choix.Controls.Add(facile);
            choix.Controls.Add(difficile);
            Afficher(choix);
            // Selectors are numbered from 1 in the order they were added: 2 checks the second one,
            // and a number past the last gives null.
            choix.Valeur = 2;
            Assert.Same(facile, choix[1]);
            Assert.True(choix[2].Checked);
            Assert.Null(choix[3]);
        }

        // ---------------------------------------------------------------- Dessin et images

        [Fact]
        public void DessinEcritAvantToutStylo()
        {
            // No assertion: text is drawn before any pen has been set, and the test passes as long
            // as that does not throw.
            var dessin = new Dessin(Afficher(new Panel { Width = 60, Height = 20 }));
            dessin.TracerTexte(0, 0, "Ortho");
        }

        [Fact]
        public void ImageJpegSelonLaQualite()
        {
            var image = new System.Drawing.Bitmap(64, 64);
            // Seeded random noise gives the same image on every run and compresses poorly, so the
            // quality setting shows in the size.
            var hasard = new Random(1);
            for (int x = 0; x < 64; x++)
                for (int y = 0; y < 64; y++)
                    image.SetPixel(x, y, System.Drawing.Color.FromArgb(hasard.Next(256), hasard.Next(256), hasard.Next(256)));
            Assert.True(image.ToByteArrayJpeg(10).Length < image.ToByteArrayJpeg(100).Length);

            // A zero-width source rectangle must throw. The call runs on its own long-running
            // task, so that a call that never returns fails the 2 s Wait instead of blocking the
            // run.
            var remplissage = System.Threading.Tasks.Task.Factory.StartNew(() => Assert.ThrowsAny<Exception>(() =>
                System.Drawing.Graphics.FromImage(image).RemplirAvecImage(image, new System.Drawing.Rectangle(10, 0, 0, 10), new System.Drawing.Rectangle(0, 0, 20, 20))),
                System.Threading.Tasks.TaskCreationOptions.LongRunning);
            Assert.True(remplissage.Wait(2000));
        }

        // ---------------------------------------------------------------- Événements, attente, catégories

        /// <summary>Contrôle dont l'événement est rangé dans sa liste Events sous une clé partagée</summary>
        private class BoutonChoix : Button
        {
            /// <summary>
            /// One static key is shared by every instance, while each instance keeps its handlers
            /// in its own Events list.
            /// </summary>
            private static readonly object EVENT_CHOIX = new object();
            public event EventHandler Choix { add { Events.AddHandler(EVENT_CHOIX, value); } remove { Events.RemoveHandler(EVENT_CHOIX, value); } }
            public void Choisir() { (Events[EVENT_CHOIX] as EventHandler)?.Invoke(this, EventArgs.Empty); }
        }

        [Fact]
        public void SupprimerEventNeTouchePasLesAutresControles()
        {
            var premier = new BoutonChoix();
            var second = new BoutonChoix();
            int choix = 0;
            premier.Choix += (s, e) => choix++;
            second.Choix += (s, e) => choix += 10;
            // Removing the event from the first button must leave the second button's handler in
            // place: only the +10 handler runs.
            premier.SupprimerEvent("Choix");
            premier.Choisir();
            second.Choisir();
            Assert.Equal(10, choix);
        }

        [Fact]
        public void FenAttenteAfficheeAvecOuSansMere()
        {
            using (var mere = new Fenetre())
            {
                mere.Show();
                // While the wait window shows, its parent form is disabled; Terminer removes the
                // window and enables the parent again.
                FenAttente.Debuter("Chargement", mere);
                Assert.True(Application.OpenForms.OfType<FenAttente>().Single().Visible);
                Assert.False(mere.Enabled);
                FenAttente.Terminer();
                Assert.Empty(Application.OpenForms.OfType<FenAttente>());
                Assert.True(mere.Enabled);
            }
            // With no parent, the two calls only have to complete without throwing.
            FenAttente.Debuter("Chargement", null);
            FenAttente.Terminer();
        }

        [Fact]
        public void CategoriesInsereesSansDoublon()
        {
            var categories = new CustomControls.BoldedDateCategoryCollection(null);
            categories.Add(new CustomControls.BoldedDateCategory("Vacances"));
            categories.InsertRange(0, new[] { new CustomControls.BoldedDateCategory("Fête"), new CustomControls.BoldedDateCategory("FÊTE") });
            Assert.Single(categories);
        }

        // ---------------------------------------------------------------- Clavier virtuel

        [Fact]
        public void ClavierVirtuelTapeDansLaSaisie()
        {
            var saisie = Afficher(new Saisie());
            // Shows the keyboard for this input; the wait lets its window become visible.
            FenClavierControleur.Montrer(saisie, false);
            Assert.True(Attendre(() => Application.OpenForms.OfType<FenClavier>().Any(f => f.Visible)));
            var clavier = Application.OpenForms.OfType<FenClavier>().Single();
            // Keys are found by the value they send; the image variant picks the one drawn with an
            // image, used for the left arrow and backspace.
            Func<string, BoutonClavier> touche = valeur => clavier.Controls[0].Controls.OfType<BoutonClavier>().First(b => b.ValeurEnvoyee == valeur);
            Func<string, BoutonClavier> image = valeur => clavier.Controls[0].Controls.OfType<BoutonClavier>().First(b => b.Image != null && b.ValeurEnvoyee == valeur);

            // Letter keys send on release; the arrow and backspace keys below get a press and then
            // a release.
            touche("b").Relacher();
            var maj = clavier.Controls[0].Controls.OfType<BoutonClavier>().First(b => b.Verrouillable);
            // After the lock key, the "a" key shows and sends "A", but c comes out lower case
            // again, giving "bAc".
            maj.Enfoncer();
            Assert.Equal("A", touche("a").Text);
            touche("a").Relacher();
            touche("c").Relacher();
            Assert.Equal("bAc", saisie.Text);
            foreach (var fleche in new[] { image("{LEFT}"), image("{BACKSPACE}") })
            {
                // Left moves the caret before c, then backspace removes A, leaving "bc".
                fleche.Enfoncer();
                fleche.Relacher();
            }
            Assert.Equal("bc", saisie.Text);
            // The space goes in at the caret, between b and c.
            touche(" ").Relacher();
            Assert.Equal("b c", saisie.Text);

            // With the digits page on, 1 and é are typed at the caret, before c, giving "b 1éc".
            clavier.Touche123Actif = true;
            touche("1").Relacher();
            touche("é").Relacher();
            Assert.Equal("b 1éc", saisie.Text);

            // The wait lets the keyboard window stop being visible.
            FenClavierControleur.Cacher();
            Assert.True(Attendre(() => !clavier.Visible));
        }
    }
}
