/*
 * Writes log lines to a single file and can also act as an MSBuild logger. The constructor opens
 * the file, decides from ModeEffacer whether to truncate it, seeks to the end and writes a session
 * banner. Messages written with an enum type are kept only when that value is in the allowed-type
 * list, which the Definir, Ajouter and Supprimer methods maintain. Initialize hooks project start
 * and finish to write markers. LireFin reads back the end of the file. Open, write and read
 * failures are caught, not rethrown: open and write failures go to Dialogue.ExceptionModeTest, and
 * read failures come back as text.
 */
using System;
using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

namespace Welteria.Tools
{
   public class Logueur : Logger, IDisposable
   {
      #region Types publics

      /// <summary>
      /// Session truncates on every construction. Jour truncates when the file's last change fell
      /// on another day of the year than today. Jamais always keeps existing content.
      /// </summary>
      public enum ModeEffacer
      {
         Session,
         Jour,
         Jamais
      }

      #endregion Types publics

      #region Champs privés

      private readonly Fichier _fichier;
      private readonly StreamWriter _streamWriter;
      private readonly StreamReader _streamReader;

      /// <summary>
      /// Starts empty, so typed Ecrire calls write nothing until types are added.
      /// </summary>
      private readonly Liste<Enum> _typesAutorises;

      #endregion Champs privés

      #region Propriétés publiques

      public Liste<Enum> TypeAutorises { get { return _typesAutorises; } }

      #endregion Propriétés publiques

      #region Constructeurs publiques

      public Logueur(String nomFichier, ModeEffacer mode = ModeEffacer.Session)
      {
         _fichier = new Fichier(nomFichier);

         _typesAutorises = new Liste<Enum>();

         // Parameters is the Logger parameter string; it is set to the file name.
         Parameters = nomFichier;

         var effacer = false;

         switch (mode)
         {
            case ModeEffacer.Session:
               effacer = true;
               break;

            case ModeEffacer.Jour:
               // For example, a file last changed on day 40 and opened on day 41 is truncated.
               effacer = _fichier.Existe() && _fichier.DateModif.DayOfYear != DateHeure.Maintenant.DayOfYear;
               break;

            case ModeEffacer.Jamais:
               effacer = false;
               break;
         }

         try
         {
            // The reader and the writer share this single read/write stream.
            var fluxNomage = new FileStream(nomFichier, effacer ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.ReadWrite);

            _streamReader = new StreamReader(fluxNomage);
            _streamWriter = new StreamWriter(fluxNomage);

            // Moves to the end so that, when the file was not truncated, new lines are appended.
            fluxNomage.Seek(0, SeekOrigin.End);

            Ecrire("--- Session du {0} ---".FormateAvec(DateHeure.Maintenant.VersChaine(true, true, true)), true);
         }
         catch (Exception ex)
         {
            // If opening fails, both streams stay null; Dispose checks for that.
            Dialogue.ExceptionModeTest(ex, "Impossible de débuter les logs dans {0}".FormateAvec(nomFichier));
         }
      }

      #endregion Constructeurs publiques

      #region Méthodes publiques

      public void Dispose()
      {
         if (_streamWriter != null)
            _streamWriter.Dispose();

         if (_streamReader != null)
            _streamReader.Dispose();
      }

      public Boolean TesterTypeAutorise(Enum type)
      {
         return _typesAutorises.Contains(type);
      }

      public void SupprimerTousTypesAutorises()
      {
         _typesAutorises.Clear();
      }

      public void DefinirTousTypesAutorises(Type typeEnum)
      {
         // The Definir methods replace the set: they clear it first, then add.
         SupprimerTousTypesAutorises();
         AjouterTousTypesAutorises(typeEnum);
      }

      public void DefinirTypesAutorises(Type typeEnum, String typesChaine)
      {
         SupprimerTousTypesAutorises();
         AjouterTypesAutorises(typeEnum, typesChaine);
      }

      public void DefinirTypesAutorises(params Enum[] types)
      {
         SupprimerTousTypesAutorises();
         _typesAutorises.AddRange(types);
      }


      public void AjouterTousTypesAutorises(Type typeEnum)
      {
         // Types that are not enums are ignored without error.
         if (!typeEnum.IsEnum)
            return;

         foreach (var type in Enum.GetValues(typeEnum))
            AjouterTypeAutorise((Enum)type);
      }

      public void AjouterTypesAutorises(Type typeEnum, String typesChaine)
      {
         if (!typeEnum.IsEnum)
            return;

         var types = typesChaine.SepareeParVirgule();

         foreach (String type in types)
         {
            // Names not defined in the enum are skipped, e.g. only the valid entries of a
            // comma-separated list are added.
            if (Enum.IsDefined(typeEnum, type))
               AjouterTypeAutorise((Enum)Enum.Parse(typeEnum, type));
         }
      }

      public void AjouterTypeAutorise(Enum type)
      {
         // The Contains check keeps each value in the list once.
         if (!_typesAutorises.Contains(type))
            _typesAutorises.Add(type);
      }

      public void SupprimerTypeAutorise(Enum type)
      {
         if (_typesAutorises.Contains(type))
            _typesAutorises.Remove(type);
      }

      /// <summary>
      /// L'événement "Initialize" provoque un appel à cette méthode
      /// pour toutes les loggers qui ont été inscrit à son événement.
      /// </summary>
      /// <param name="eventSource">Listing des événements de la source.</param>
      public override void Initialize(IEventSource eventSource)
      {
         // The start marker gets a blank line before it; the stop marker does not.
         eventSource.ProjectStarted +=
            (sender, e) => Ecrire("--- Démarrage ---", true);

         eventSource.ProjectFinished +=
            (sender, e) => Ecrire("--- Arrêt ---", false);
      }

      public void Ecrire(Enum type, String message, Boolean sautDeLigneAvant = false)
      {
         if (!_typesAutorises.Contains(type))
            return;

         Ecrire(message, sautDeLigneAvant);
      }

      private void Ecrire(String texte, Boolean sautDeLigneAvant)
      {
         try
         {
            // The "\r\n" prefix produces a blank line. Flushing after each line sends it to the
            // file at once.
            _streamWriter.WriteLine((sautDeLigneAvant ? "\r\n" : string.Empty) + texte);
            _streamWriter.Flush();
         }
         catch (Exception ex)
         {
            Dialogue.ExceptionModeTest(ex, "Impossible d'écrire dans le fichier de log {0}".FormateAvec(_fichier.NomComplet));
         }
      }

      public String LireFin(int nbOctets)
      {
         try
         {
            var flux = _streamReader.BaseStream;
            var positionAvant = flux.Position;
            // Starts nbOctets from the end, clamped at 0: length 1000 and 200 give 800, length 100
            // gives 0. The old position is restored afterwards, so the writer carries on where it
            // was.
            flux.Position = Math.Max(0, flux.Length - nbOctets);
            var result = _streamReader.ReadToEnd();
            flux.Position = positionAvant;

            return result;
         }
         catch (Exception ex)
         {
            // On failure, the error is returned as the result text.
            return "Impossible de lire le fichier de log {0}{RC}{1}".FormateAvec(_fichier.NomComplet, ex.Message);
         }
      }

      #endregion Méthodes publiques
   }
}
