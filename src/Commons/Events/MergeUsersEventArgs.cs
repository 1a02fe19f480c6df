/*
 * Event data wrapping one MergeUsersDefinition, set in the constructor and not changeable
 * afterwards.
 */
using System;
using Commons.Models.Users;

namespace Commons.Events
{
	public class MergeUsersEventArgs : EventArgs
	{
		public MergeUsersEventArgs(MergeUsersDefinition mergeUsersDef)
		{
			MergeUsersDef = mergeUsersDef;
		}
		
		public MergeUsersDefinition MergeUsersDef { get; private set; }
	}
}
