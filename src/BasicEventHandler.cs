/// <summary>
/// Handler for events that pass BasicEventArgs or a subclass.
/// </summary>
public delegate void BasicEventHandler(object sender, BasicEventArgs e);
