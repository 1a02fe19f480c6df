/*
 * Event data naming a user id and whether that user is first seen on this device.
 */
using System;

namespace Commons.Events
{
	public class UserChangedEventArgs : EventArgs
	{
		public UserChangedEventArgs(long userId, bool firstTimeInDevice)
		{
			UserId = userId;
			FirstTimeInDevice = firstTimeInDevice;
		}

		/// <summary>
		/// The one-argument form passes false for FirstTimeInDevice.
		/// </summary>
		public UserChangedEventArgs(long userId) : this(userId, false)
		{
		}

		public long UserId { get; private set; }
		public bool FirstTimeInDevice { get; private set; }
	}
}
