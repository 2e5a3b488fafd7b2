/*
 * Loads a native library at run time and turns its exported functions into .NET delegates. Charger
 * must succeed before Declarer is called, since Declarer looks functions up in the loaded module.
 * Decharger frees the module and marks the object as unloaded. The handle is the only state, and
 * EstChargee reports whether it is set.
 */
using System;
using System.Runtime.InteropServices;

//////////////////////////////////////////////////////////////////////////////
// Classe pour initialiser une DLL AVANT de faire appel à ses fonctions

namespace Welteria.Tools
{
    public class Dll
    {
        private IntPtr _handle;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPWStr)] string lpLibFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern bool FreeLibrary(IntPtr hModule);

        public string NomFichier { get; private set; }

        public Dll(string nomFichier)
        {
            NomFichier = nomFichier;
            _handle = IntPtr.Zero;
        }

        //Remarque : PE Explorer montre le nom des fonctions exportées

        public bool EstChargee()
        {
            return _handle != IntPtr.Zero;
        }

        public Dll Charger()
        {
            _handle = LoadLibrary(NomFichier);

            // A zero handle means LoadLibraryW failed, which is reported as a ToolsException
            // naming the file.
            if (_handle == IntPtr.Zero)
                throw new ToolsException("Impossible de charger le module " + NomFichier);

            return this;
        }

        public void Decharger()
        {
            // Nothing is freed when the library is not loaded, so repeated calls are harmless.
            if (_handle == IntPtr.Zero)
                return;

            FreeLibrary(_handle);
            _handle = IntPtr.Zero;
        }

        // Appeler cette fonction sur chaque fonction de la dll faire des appels 
        public Delegate Declarer<T>(string fctn)
        {
            // The name is passed as an ANSI string and must match the exported name exactly; T
            // must be a delegate type with the native signature, and the caller casts the result
            // to T.
            var handle = GetProcAddress(_handle, fctn);
            return Marshal.GetDelegateForFunctionPointer(handle, typeof(T));
        }
    }
}
