using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Welteria.Tools
{
    /// <summary>
    /// Type dérivé de la liste des string.
    /// </summary>
   public class ListeString : Liste<String>
   {
      /// <summary>Initialiser un nouvel objet de type <see cref="Liste{T}"/>.</summary>
      public ListeString() { }

      /// <summary>Initialiser un nouvel objet de type <see cref="Liste{T}"/>.</summary>
      public ListeString(IList<String> liste) : base(liste) { }
   }
}
