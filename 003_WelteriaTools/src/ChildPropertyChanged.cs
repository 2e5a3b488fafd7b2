/*
 * Event raised by an object when a property of one of its children changes: the arguments name the
 * child and the changed property.
 */
using System.ComponentModel;

namespace Welteria.Tools
{

	// ---------------------------------------------------------- ChildPropertyChangedEventHandler

	#region ChildPropertyChangedEventHandler

	public delegate void ChildPropertyChangedEventHandler(object sender, ChildPropertyChangedEventArgs args);

	#endregion

	// ---------------------------------------------------------- ChildPropertyChangedEventArgs

	#region ChildPropertyChangedEventArgs

	public class ChildPropertyChangedEventArgs : PropertyChangedEventArgs
	{
		public object Child { get; private set; }

		public ChildPropertyChangedEventArgs(object child, string propertyName) : base(propertyName)
		{
			Child = child;
		}
	}

	#endregion

}
