using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Welteria.Tools
{
   /// <summary>
   /// Liste dont le contenu peut être filtré.
   /// </summary>
   public class ListeFiltree<T> : Liste<T>
   {
      internal Form Form { get; set; }

      /// <summary>Délégue du gestionnaire d'événements de changement de filtre.</summary>
      public delegate void MatchChangedDelegate(object sender, EventArgs e);

      /// <summary>
      /// Méthode de déclenchement de l'événement de changement de filtre.
      /// </summary>
      protected void OnMatchChanged()
      {
         if (MatchChanged != null)
            MatchChanged(this, new EventArgs());
      }
      /// <summary>
      /// Evénement de changement de filtre.
      /// </summary>
      public event MatchChangedDelegate MatchChanged;

      /// <summary>Fonction de filtrage.</summary>
      private Predicate<T> _match;

      /// <summary>
      /// Fonction de filtrage.
      /// </summary>
      public Predicate<T> Match
      {
         get { return _match; }
         set
         {
            _match = value;
            OnMatchChanged();
         }
      }

      /// <summary>Initialiser un nouvel objet de type <see cref="ListeFiltree{T}"/>.</summary>
      public ListeFiltree() : this(null) { }
      /// <summary>Initialiser un nouvel objet de type <see cref="ListeFiltree{T}"/>.</summary>
      public ListeFiltree(Form form)
      {
         Form = form;
      }
   }
}
