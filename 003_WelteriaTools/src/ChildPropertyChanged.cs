namespace Welteria.Tools
{

	// ---------------------------------------------------------- ChildPropertyChangedEventHandler

	#region ChildPropertyChangedEventHandler

	public delegate void ChildPropertyChangedEventHandler(object sender, ChildPropertyChangedEventArgs args);

	#endregion

}
