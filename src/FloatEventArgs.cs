using System;

/// <summary>
/// Raised when a value changed.
/// </summary>
public class FloatEventArgs : EventArgs
{
}
