using System;

/// <summary>
/// Raised when a drag started or ended.
/// </summary>
public class DragEventArgs : EventArgs
{
}
