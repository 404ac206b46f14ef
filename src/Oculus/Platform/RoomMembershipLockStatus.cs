/*
 * Room membership lock states: unknown, locked and unlocked.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum RoomMembershipLockStatus : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("LOCK")]
		Lock = 1,
		[Description("UNLOCK")]
		Unlock = 2
	}
}
