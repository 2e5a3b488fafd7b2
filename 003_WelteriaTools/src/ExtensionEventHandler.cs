using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

namespace Welteria.Tools
{
	public static class ExtensionEventHandler
	{
		/// <summary>Supprime eventHandler du contrôle (control)</summary>
		public static void Clear(EventHandler eventHandler, Control control)
		{
			FieldInfo champCle = 
				typeof(Control).GetField(eventHandler.Method.Name, BindingFlags.Static | BindingFlags.NonPublic);
			object cle = champCle.GetValue(control);
			SupprimerHandlers(cle, control);
		}

		/// <summary>Supprime du contrôle (control) les handlers rangés sous la clé (cle) de sa liste Events</summary>
		internal static void SupprimerHandlers(object cle, Control control)
		{
			PropertyInfo eventsProperty = 
				control.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
			EventHandlerList eventHandlers = (EventHandlerList)eventsProperty.GetValue(control, null);
			eventHandlers.RemoveHandler(cle, eventHandlers[cle]);
		}
	}
}
