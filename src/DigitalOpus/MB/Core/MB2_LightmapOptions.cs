/*
 * Lists four choices for handling lightmapping and the UV2 channel.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB2_LightmapOptions
	{
		preserve_current_lightmapping,
		ignore_UV2,
		copy_UV2_unchanged,
		generate_new_UV2_layout
	}
}
