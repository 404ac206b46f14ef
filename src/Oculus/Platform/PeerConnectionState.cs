/*
 * States of a peer connection: unknown, connected, timed out or closed, as unsigned codes.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum PeerConnectionState : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("CONNECTED")]
		Connected = 1,
		[Description("TIMEOUT")]
		Timeout = 2,
		[Description("CLOSED")]
		Closed = 3
	}
}
