/*
 * Achievement kinds as unsigned codes; each Description attribute holds the upper-case name.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum AchievementType : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("SIMPLE")]
		Simple = 1,
		[Description("BITFIELD")]
		Bitfield = 2,
		[Description("COUNT")]
		Count = 3
	}
}
