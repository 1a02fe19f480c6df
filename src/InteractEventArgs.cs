/*
 * Event data exposing an InteractResult through a public, writable field.
 */
using System;
using Commons.Game.Facades.Results;

public class InteractEventArgs : EventArgs
{
	public InteractResult result;
	
	public InteractEventArgs(InteractResult result) {
		this.result = result;
	}
}
