using System;

/// <summary>
/// Raised when a press.
/// </summary>
public class PressEventArgs : EventArgs
{
}
