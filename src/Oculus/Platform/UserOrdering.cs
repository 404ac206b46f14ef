/*
 * User list ordering choices; Unknown is zero, so None is one.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum UserOrdering : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("NONE")]
		None = 1,
		[Description("PRESENCE_ALPHABETICAL")]
		PresenceAlphabetical = 2
	}
}
