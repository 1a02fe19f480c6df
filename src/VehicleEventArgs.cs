using System;

/// <summary>
/// Raised when a vehicle moved.
/// </summary>
public class VehicleEventArgs : EventArgs
{
}
