using System;

/// <summary>
/// Raised when an item was pressed.
/// </summary>
public class PressItemEventArgs : EventArgs
{
}
