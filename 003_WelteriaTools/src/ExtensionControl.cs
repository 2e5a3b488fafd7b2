using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Data;

namespace Welteria.Tools
{
	public static class ExtensionControl
	{
		/// <summary>Supprime le EventHandler du control</summary>
		public static void SupprimerEvent(this Control control, string eventName)
		{
			FieldInfo fi = control.GetType().GetEventField(eventName);
			if (fi == null) { return; }
			if (!typeof(MulticastDelegate).IsAssignableFrom(fi.FieldType))
			{
				// Clé d'événement partagée par tous les contrôles : retirer les handlers de la liste Events de ce contrôle
				ExtensionEventHandler.SupprimerHandlers(fi.GetValue(null), control);
				return;
			}
			fi.SetValue(control, null);
		}

		/// <summary>Recherche l'élément eventName dans les éléments et ses parents du control</summary>
		private static FieldInfo GetEventField(this Type type, string eventName)
		{
			FieldInfo field = null;
			while (type != null)
			{
				/* Windows Forms are slightly different from generic components so we
				 * have to search the event key used by the Microsoft devs when they
				 * created the Form... yeah this is so dirty...
				 */
				field = type.GetField(eventName, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null && (field.FieldType == typeof(MulticastDelegate) ||
					  field.FieldType.IsSubclassOf(typeof(MulticastDelegate))))
					break;

				field = type.GetField("EVENT_" + eventName.ToUpper(), BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null)
					break;

				type = type.BaseType;
			}

			return field;
		}

		/// <summary>Same as BeginInvoke() but hides the ugly delegate casting... f*** exceptions which aren't even descriptive or somehow helpful!</summary>
		public static void InvokerAsync(this Control control, Action action)
		{
			control.BeginInvoke(action);
		}

		/// <summary>Same as Invoke() but hides the ugly delegate casting... f*** exceptions which aren't even descriptive or somehow helpful!</summary>
		public static void Invoker(this Control control, Action action)
		{
			control.Invoke(action);
		}

		/// <summary>Récupère la visibilité théorique du control (masqué par un Panel parent) ou false si indéfini</summary>
		public static bool VisibleTheoriquement(this Control control)
		{
			MethodInfo methodInfo = control.GetType().GetMethod("GetState", BindingFlags.NonPublic | BindingFlags.Instance);
			if (methodInfo == null)
			{
				return control.Visible;
			}
			return (bool)methodInfo.Invoke(control, new object[] { 2 });
		}

		/// <summary>Calcul la position absolue d'un Control</summary>
		public static Point LocationEcran(this Control control)
		{
			// Récupérer la location
			Point location = control.Location;
			// Ajouter le parent
			for (Control parent = control.Parent; parent != null; parent = parent.Parent)
			{
				location = new Point(location.X + parent.Location.X, location.Y + parent.Location.Y);
				if (parent is Fenetre)
				{
					location = new Point(location.X + (parent as Fenetre).LargeurBord, location.Y + (parent as Fenetre).HauteurBarreTitre);
				}
			}
			return location;
		}

		public static bool ErreurEtFocus(this Control control, string message)
		{
			Dialogue.Erreur(message);
			control.Focus();
			if (control is Combo)
			{
				(control as Combo).DroppedDown = true;
			}
			return false;
		}

		/// <summary>Renvoi la position horizontale à droite du contrôle</summary>
		public static int X2(this Control control)
		{
			return control.Location.X + control.Width;
		}

		/// <summary>Renvoi la position verticale en bas du contrôle</summary>
		public static int Y2(this Control control)
		{
			return control.Location.Y + control.Height;
		}

		public static bool IsInDesignMode(this Control control)
		{
			return ResolveDesignMode(control);
		}

		private static bool ResolveDesignMode(Control control)
		{
			// Récupérer la propriété DesignMode
			PropertyInfo pi = control.GetType().GetProperty("DesignMode", BindingFlags.Instance | BindingFlags.NonPublic);
			// Lire la propriété DesignMode
			bool designMode = (bool)pi.GetValue(control, null);
			// Si le parent n'est pas null, cumuler le designMode du parent
			if (control.Parent != null) { designMode |= ResolveDesignMode(control.Parent); }
			return designMode;
		}
	}
}
