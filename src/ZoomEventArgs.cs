using System;

/// <summary>
/// Raised when the zoom changed.
/// </summary>
public class ZoomEventArgs : EventArgs
{
}
