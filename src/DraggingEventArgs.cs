using System;

/// <summary>
/// Raised when a drag moved.
/// </summary>
public class DraggingEventArgs : EventArgs
{
}
