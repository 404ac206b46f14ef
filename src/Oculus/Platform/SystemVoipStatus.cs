/*
 * System voice chat states as unsigned codes: unknown, unavailable, suppressed and active.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum SystemVoipStatus : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("UNAVAILABLE")]
		Unavailable = 1,
		[Description("SUPPRESSED")]
		Suppressed = 2,
		[Description("ACTIVE")]
		Active = 3
	}
}
