/*
 * Unsigned codes Unknown, Trailing and Swingy, each with an upper-case Description.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum MatchmakingStatApproach : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("TRAILING")]
		Trailing = 1,
		[Description("SWINGY")]
		Swingy = 2
	}
}
