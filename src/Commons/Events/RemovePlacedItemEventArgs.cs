/*
 * An EventArgs subclass with no members; handlers can tell it apart only by type.
 */
using System;

namespace Commons.Events
{
	public class RemovePlacedItemEventArgs : EventArgs
	{
	}
}
