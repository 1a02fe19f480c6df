using System;

/// <summary>
/// Raised when a check button changed.
/// </summary>
public class CheckButtonEventArgs : EventArgs
{
}
