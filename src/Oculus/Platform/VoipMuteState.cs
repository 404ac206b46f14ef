/*
 * Voice chat mute states: unknown, muted and unmuted.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum VoipMuteState : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("MUTED")]
		Muted = 1,
		[Description("UNMUTED")]
		Unmuted = 2
	}
}
