/*
 * Synthesises a short sine tone as an in-memory WAV byte array and plays it through one shared
 * SoundPlayer. Generated arrays are cached by volume, frequency and duration, so each combination
 * is built only once. The player and the cache are created together on the first call.
 */
using System;
using System.Windows.Forms;
using Windows7.Multitouch;
using Windows7.Multitouch.WinForms;
using System.Windows.Forms.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Media;

namespace Welteria.Tools.ClavierVirtuel
{    
    public class Notes
    {
        private static SoundPlayer soundPlayer;
        private static Dictionnaire<string, byte[]> dico;

        public static void Jouer(int volume, int frequence, int duree)
        {            
            if (soundPlayer == null)
            {
                soundPlayer = new SoundPlayer();
                dico = new Dictionnaire<string, byte[]>();
            }
        
            // Example keys are 45_220_1 and 65_110_1, the two tones BoutonClavier plays.
            string cle = volume + "_" + frequence + "_" + duree;

            byte[] octetsWav;
            if (dico.ContainsKey(cle))
            {
                octetsWav = dico[cle];
            }            
            else
            {
                // The product is computed in integers before conversion: volume 45 gives
                // 45*32768/100 = 14745, minus 1 = 14744, while volume 100 gives 32767, the Int16
                // maximum.
                double amplitude = volume * 32768 / 100 - 1; // Amplitude of the sound
                double angle = 2 * Math.PI * frequence / 44100; // angle of the point in the circle
                // Integer arithmetic: duree 1 gives 44100/1000 = 44 samples and a dataSize of 176
                // bytes. Each sample takes four bytes because the loop writes every value twice as
                // 16 bits.
                int size = 44100 * duree / 1000;
                int dataSize = size * 4; // size of the sound in bytes

                // Written in order ahead of the samples; only the second entry and the last one
                // depend on dataSize.
                int[] RIFFHeader = new int[]
                {
                    1179011410, // 0
                    36 + dataSize, // 4
                    1163280727, // 8
                    544501094, // 12
                    16, // 16
                    131073, // 20
                    44100, // 24
                    44100 * 2*2, // 28
                    1048580, // 32
                    1635017060, // 36
                    dataSize, // 40
                };
                // The constructor argument is only an initial capacity, and the stream grows as
                // the header and samples are written.
                using (MemoryStream flux = new MemoryStream(RIFFHeader[1]))
                {
                    using (BinaryWriter writer = new BinaryWriter(flux))
                    {
                        foreach (var t in RIFFHeader)
                            writer.Write(t);
                        for (int v = 0; v < size; v++)
                        {
                            var y = (Int16)(amplitude * Math.Sin(angle * v));
                            writer.Write(y);
                            writer.Write(y);                            
                        }
                        writer.Flush();
                        flux.Seek(0, SeekOrigin.Begin);
                        octetsWav = flux.ToArray();
                        dico.Add(cle, octetsWav);
                    }
                }
            }
            // Stopping first cuts off any tone still playing. A fresh MemoryStream over the cached
            // bytes gives each play its own read position.
            soundPlayer.Stop();
            soundPlayer.Stream = new MemoryStream(octetsWav);
            soundPlayer.Play();
        }
    }
}
