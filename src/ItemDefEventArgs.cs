using System;

/// <summary>
/// Raised when an item definition was picked.
/// </summary>
public class ItemDefEventArgs : EventArgs
{
}
