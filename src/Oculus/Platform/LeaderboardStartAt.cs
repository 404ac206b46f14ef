/*
 * Where a leaderboard listing starts: Top, CenteredOnViewer or CenteredOnViewerOrTop, with Unknown
 * at three, each carrying an upper-case Description.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum LeaderboardStartAt : uint
	{
		[Description("TOP")]
		Top = 0,
		[Description("CENTERED_ON_VIEWER")]
		CenteredOnViewer = 1,
		[Description("CENTERED_ON_VIEWER_OR_TOP")]
		CenteredOnViewerOrTop = 2,
		[Description("UNKNOWN")]
		Unknown = 3
	}
}
