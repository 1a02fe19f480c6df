using System;

/// <summary>
/// Raised when an item was selected.
/// </summary>
public class ItemSelectedEventArgs : EventArgs
{
}
