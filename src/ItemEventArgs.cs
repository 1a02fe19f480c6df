using System;

/// <summary>
/// Raised when an item was acted on.
/// </summary>
public class ItemEventArgs : EventArgs
{
}
