/*
 * Contract shared by toolkit controls, extending IComponent: position and size, visibility,
 * tooltip text, hover flag, initial position and size, an absolute location, child controls, and
 * mouse enter and leave events.
 */
namespace Welteria.Tools
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Forms;

	public interface IToolsControle : IComponent
	{

		int X { get; set; }

		int Y { get; set; }

		String BulleTexte { get; set; }

		int XInitial { get; set; }

		int YInitial { get; set; }

		int WidthInitial { get; set; }

		int HeightInitial { get; set; }

		Boolean IsMouseHover { get; set; }

		int Width { get; set; }

		int Height { get; set; }

		Boolean Visible { get; set; }

		/// <summary>
		/// Location is read-only here, while LocationAbsolue also has a setter.
		/// </summary>
		System.Drawing.Point Location { get; }

		System.Drawing.Point LocationAbsolue { get; set; }

		Control.ControlCollection Controls { get; }

		event EventHandler MouseEnter;

		event EventHandler MouseLeave;

	}

}
