/*
 * Importance levels for a matchmaking criterion, from Required at zero down to Low at three, then
 * Unknown.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum MatchmakingCriterionImportance : uint
	{
		[Description("REQUIRED")]
		Required = 0,
		[Description("HIGH")]
		High = 1,
		[Description("MEDIUM")]
		Medium = 2,
		[Description("LOW")]
		Low = 3,
		[Description("UNKNOWN")]
		Unknown = 4
	}
}
