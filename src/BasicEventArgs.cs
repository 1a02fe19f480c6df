using System;

/// <summary>
/// Base arguments of the game's events. Not sealed: event arguments that carry data derive from it.
/// </summary>
public class BasicEventArgs : EventArgs
{
	public static new readonly BasicEventArgs Empty = new BasicEventArgs();

	public BasicEventArgs()
	{
	}
}
