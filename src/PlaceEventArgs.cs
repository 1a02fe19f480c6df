using System;

/// <summary>
/// Raised when something was placed.
/// </summary>
public class PlaceEventArgs : EventArgs
{
}
