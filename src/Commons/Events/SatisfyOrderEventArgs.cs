/*
 * An EventArgs subclass with no members; it carries no data of its own.
 */
using System;

namespace Commons.Events
{
	public class SatisfyOrderEventArgs : EventArgs
	{
	}
}
