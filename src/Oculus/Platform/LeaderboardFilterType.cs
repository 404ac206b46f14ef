/*
 * Leaderboard filter choices; None is zero and Unknown comes last.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum LeaderboardFilterType : uint
	{
		[Description("NONE")]
		None = 0,
		[Description("FRIENDS")]
		Friends = 1,
		[Description("UNKNOWN")]
		Unknown = 2
	}
}
