/*
 * Delivery policy for sent data; Unreliable is zero, Reliable is one.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum SendPolicy : uint
	{
		[Description("UNRELIABLE")]
		Unreliable = 0,
		[Description("RELIABLE")]
		Reliable = 1,
		[Description("UNKNOWN")]
		Unknown = 2
	}
}
