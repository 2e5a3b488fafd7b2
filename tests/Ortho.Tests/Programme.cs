using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ortho.Tests
{
    /// <summary>
    /// The program as Program.Main starts it (Initialiser, then Lancer), once for the whole test
    /// run, on its own interface thread, with its folders in a temporary home. Tests act through
    /// the controls themselves: Executer runs on the interface thread and waits, Lancer does not
    /// wait (for what opens a modal window), and AttendreFenetre finds the window that opened.
    /// </summary>
    public static class Programme
    {
        private static readonly Lazy<Form> _fenetre = new Lazy<Form>(Demarrer);

        public static readonly string Dossier = Path.Combine(Path.GetTempPath(), "ortho-tests-" + Process.GetCurrentProcess().Id);

        public static Form Fenetre { get { return _fenetre.Value; } }

        /// <summary>
        /// Port of this machine where the web-service client of the program is pointed by the tests'
        /// configuration; nothing listens there unless a test starts the server stand-in.
        /// </summary>
        public const int PortServeur = 30099;

        private static Form Demarrer()
        {
            DefinirDossiers(null, Dossier);
            Form fenetre = null;
            var pret = new ManualResetEvent(false);
            var thread = new Thread(() =>
                {
                    var principal = ControleurPrincipal.Instance;
                    principal.Initialiser();
                    fenetre = (Form)Champ(principal, "_fenPrincipal");
                    fenetre.Shown += (sender, e) => pret.Set();
                    principal.Lancer();
                }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(pret.WaitOne(TimeSpan.FromSeconds(60)), "la fenêtre principale ne s'est pas affichée");
            return fenetre;
        }

        /// <summary>
        /// The database clients leave Mono's configuration system without the tests' own file, and
        /// so without UrlServeur: the tests that reach the web service read that file again first,
        /// through a new configuration system, so that the client never falls back on the address
        /// that the code names.
        /// </summary>
        public static void PointerServeur()
        {
            var url = "http://localhost:" + PortServeur + "/ws.ortho";
            if (ConfigurationManager.AppSettings["UrlServeur"] == null)
                typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                    Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
            Assert.Equal(url, ConfigurationManager.AppSettings["UrlServeur"]);
        }

        /// <summary>
        /// Starts the server stand-in on a port of this machine, with settings as its command line
        /// takes them (Cle=valeur); the rest of its output is dropped, so that it never waits on a
        /// full pipe.
        /// </summary>
        public static Process DemarrerServeur(int port, params string[] reglages)
        {
            var demarrage = new ProcessStartInfo("mono", string.Format("\"{0}\" Port={1} {2}",
                Path.Combine(Path.GetDirectoryName(typeof(Programme).Assembly.Location), "OrthoServeur.exe"), port,
                string.Join(" ", reglages.Select(r => "\"" + r + "\""))))
                { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 };
            var serveur = Process.Start(demarrage);
            var ligne = System.Threading.Tasks.Task.Run(() => serveur.StandardOutput.ReadLine());
            Assert.True(ligne.Wait(30000), "le serveur n'a pas démarré");
            Assert.StartsWith("Serveur Ortho", ligne.Result);
            serveur.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            return serveur;
        }

        /// <summary>
        /// Starts Ortho.exe itself, with its folders, and its temporary folder, in the given one;
        /// its own Ortho.exe.config points it at port 30000 of this machine.
        /// </summary>
        public static Process DemarrerOrtho(string dossier)
        {
            var demarrage = new ProcessStartInfo("mono", "\"" + typeof(ControleurPrincipal).Assembly.Location + "\"") { UseShellExecute = false };
            DefinirDossiers(demarrage, dossier);
            demarrage.EnvironmentVariables["MONO_IOMAP"] = "all";
            demarrage.EnvironmentVariables["TMPDIR"] = dossier;
            return Process.Start(demarrage);
        }

        public static string Xdotool(string arguments)
        {
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var sortie = xdotool.StandardOutput.ReadToEnd();
                Assert.True(xdotool.WaitForExit(30000), "xdotool " + arguments);
                return sortie;
            }
        }

        /// <summary>The windows of the program now on the display.</summary>
        public static string FenetresOrtho()
        {
            return Xdotool("search --onlyvisible --name \"^Ortho !$\"");
        }

        /// <summary>Waits for a window of the program that the given ones do not hold.</summary>
        public static string AttendreNouvelleFenetre(string connues)
        {
            for (var i = 0; i < 150; i++, Thread.Sleep(200))
            {
                var nouvelle = FenetresOrtho().Split('\n').FirstOrDefault(id => id.Trim() != string.Empty && !connues.Contains(id));
                if (nouvelle != null)
                    return nouvelle;
            }
            throw new TimeoutException("aucune nouvelle fenêtre");
        }

        /// <summary>
        /// Where the program keeps its settings and files: the configuration and data folders of
        /// the home, for this process or for a started one.
        /// </summary>
        public static void DefinirDossiers(ProcessStartInfo demarrage, string dossier)
        {
            foreach (var variable in new[] { "HOME", "XDG_CONFIG_HOME", "XDG_DATA_HOME" })
            {
                var chemin = variable == "HOME" ? dossier : Path.Combine(dossier, variable);
                Directory.CreateDirectory(chemin);
                if (demarrage == null)
                    Environment.SetEnvironmentVariable(variable, chemin);
                else
                    demarrage.EnvironmentVariables[variable] = chemin;
            }
        }

        public static void Executer(Action action)
        {
            Fenetre.Invoke(action);
        }

        public static T Executer<T>(Func<T> fonction)
        {
            return (T)Fenetre.Invoke(fonction);
        }

        public static void Lancer(Action action)
        {
            Fenetre.BeginInvoke(action);
        }

        /// <summary>The page on show in the main window.</summary>
        public static Control Page
        {
            get { return Executer(() => (Control)((Welteria.Tools.PanneauInterne)Champ(Fenetre, "panneau")).Valeur); }
        }

        public static void Cliquer(object conteneur, string bouton)
        {
            Executer(() => ((Button)Champ(conteneur, bouton)).PerformClick());
        }

        public static T AttendreFenetre<T>() where T : Form
        {
            for (var i = 0; i < 200; i++)
            {
                var fenetre = Executer(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible));
                if (fenetre != null)
                    return fenetre;
                Thread.Sleep(50);
            }
            throw new TimeoutException(typeof(T).Name + " ne s'est pas ouverte");
        }

        /// <summary>
        /// Clicks the button that opens a dialog (none when it is open already), types the text in
        /// the dialog's field and validates it; the dialog may stay open when its check refuses.
        /// </summary>
        public static void Saisir<T>(object conteneur, string bouton, string champ, string texte) where T : Form
        {
            if (bouton != null)
                Lancer(() => ((Button)Champ(conteneur, bouton)).PerformClick());
            var fiche = AttendreFenetre<T>();
            Executer(() => ((TextBox)Champ(fiche, champ)).Text = texte);
            Lancer(() => ((Button)Champ(fiche, "btnValider")).PerformClick());
        }

        /// <summary>Waits until the condition, read on the interface thread, holds.</summary>
        public static void Attendre(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !Executer(condition); i++)
                Thread.Sleep(50);
        }

        /// <summary>Waits for the message window, returns its text and closes it with Ok.</summary>
        public static string LireMessage(bool oui = true)
        {
            var fenMessage = AttendreFenetre<FenMessage>();
            var message = (string)Champ(fenMessage, "_message");
            var ouiNon = (bool)Champ(fenMessage, "_ouiNon");
            Cliquer(fenMessage, ouiNon && oui ? "btnValider" : "btnAnnuler");
            return message;
        }

        public static object Champ(object objet, string nom)
        {
            for (var type = objet.GetType(); type != null; type = type.BaseType)
            {
                var champ = type.GetField(nom, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (champ != null)
                    return champ.GetValue(objet);
            }
            throw new MissingFieldException(objet.GetType().Name, nom);
        }
    }
}
