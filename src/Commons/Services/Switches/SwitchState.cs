/*
 * Pairs a switch's resolved value with the source that decided it.
 */
using Commons.Models.Settings;

namespace Commons.Services.Switches
{
	public struct SwitchState
	{
		public SwitchDefined Status;

		public bool Value;

		public SwitchState(SwitchDefined status, bool value)
		{
			Status = status;
			Value = value;
		}
	}
}
