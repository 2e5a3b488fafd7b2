/*
 * Stand-in for System.Speech (Windows' speech synthesis, absent from Mono). It holds only what the
 * program calls and hands the speaking to espeak-ng: the installed voices are espeak-ng's voices
 * (those of MBROLA left aside, as MBROLA itself is not installed), SelectVoice takes one by name,
 * Speak runs espeak-ng and returns when it has finished, and SpeakAsyncCancelAll stops it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace System.Speech.Synthesis
{
    public enum SynthesizerState
    {
        Ready,
        Speaking,
        Paused
    }

    public class VoiceInfo
    {
        internal VoiceInfo(string name, string description, string fichier)
        {
            Name = name;
            Description = description;
            Fichier = fichier;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        /// <summary>Voice file that espeak-ng is given with -v.</summary>
        internal string Fichier { get; private set; }
    }

    public class InstalledVoice
    {
        internal InstalledVoice(VoiceInfo voiceInfo)
        {
            VoiceInfo = voiceInfo;
        }

        public VoiceInfo VoiceInfo { get; private set; }
    }

    public class SpeechSynthesizer
    {
        private const string Programme = "espeak-ng";

        private readonly object _processLock = new object();
        private Process _process;
        private VoiceInfo _voix;

        public SynthesizerState State
        {
            get
            {
                lock (_processLock)
                    return _process != null ? SynthesizerState.Speaking : SynthesizerState.Ready;
            }
        }

        /// <summary>
        /// Reads "espeak-ng --voices": after a header line, each line gives the priority, language,
        /// age and gender, name and file of a voice. No espeak-ng gives no voice.
        /// </summary>
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            var voix = new List<InstalledVoice>();
            string sortie;
            try
            {
                using (var process = Process.Start(Demarrage("--voices")))
                {
                    sortie = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }
            }
            catch (ComponentModel.Win32Exception)
            {
                return voix.AsReadOnly();
            }
            var lignes = sortie.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 1; i < lignes.Length; i++)
            {
                var colonnes = lignes[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (colonnes.Length < 5 || colonnes[4].StartsWith("mb/"))
                    continue;
                var nom = colonnes[3];
                voix.Add(new InstalledVoice(new VoiceInfo(nom, nom.Replace('_', ' ') + " - " + colonnes[1], colonnes[4])));
            }
            return voix.AsReadOnly();
        }

        public void SelectVoice(string name)
        {
            foreach (var voix in GetInstalledVoices())
                if (voix.VoiceInfo.Name == name)
                {
                    _voix = voix.VoiceInfo;
                    return;
                }
            throw new ArgumentException("Cannot set voice. No matching voice is installed or the voice was disabled.", "name");
        }

        public void Speak(string textToSpeak)
        {
            var arguments = (_voix == null ? string.Empty : "-v " + _voix.Fichier + " ") + "-- \"" + textToSpeak.Replace("\"", "\\\"") + "\"";
            Process process;
            lock (_processLock)
                _process = process = Process.Start(Demarrage(arguments));
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            lock (_processLock)
                _process = null;
            process.Dispose();
        }

        public void SpeakAsyncCancelAll()
        {
            lock (_processLock)
                if (_process != null && !_process.HasExited)
                    _process.Kill();
        }

        private static ProcessStartInfo Demarrage(string arguments)
        {
            return new ProcessStartInfo(Programme, arguments)
                       {
                           UseShellExecute = false,
                           RedirectStandardOutput = true,
                           RedirectStandardError = true,
                           CreateNoWindow = true
                       };
        }
    }
}
