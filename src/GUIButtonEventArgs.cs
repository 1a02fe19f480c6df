/*
 * Event data carrying one GUIButtonType, fixed at construction and exposed read-only through
 * Buttontype.
 */
using System;

public class GUIButtonEventArgs : System.EventArgs
{
	protected GUIButtonType buttontype;
	
	public GUIButtonEventArgs(GUIButtonType buttontype)
	{
		this.buttontype = buttontype;
	}
	
	public GUIButtonType Buttontype {
		get { return buttontype; }
	}
}
