/*
 * Presence of a user: unknown, online or offline, as unsigned codes.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum UserPresenceStatus : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("ONLINE")]
		Online = 1,
		[Description("OFFLINE")]
		Offline = 2
	}
}
