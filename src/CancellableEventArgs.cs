/// <summary>
/// Arguments of an event whose handlers may cancel what is about to happen.
/// </summary>
public class CancellableEventArgs : BasicEventArgs
{
	public bool Cancel { get; set; }
}
