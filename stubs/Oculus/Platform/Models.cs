// Stand-in for the Oculus Platform SDK's leaderboard models (Oculus.Platform.Models): a page of
// entries, an entry, and the user who made it. Only what the game reads.
using System.Collections.Generic;

namespace Oculus.Platform.Models {

	public class User {

		public readonly string OculusID;

		internal User(string oculusId) {
			OculusID = oculusId;
		}
	}

	public class LeaderboardEntry {

		public readonly User User;
		public readonly long Score;
		public readonly int Rank;

		internal LeaderboardEntry(User user, long score, int rank) {
			User = user;
			Score = score;
			Rank = rank;
		}
	}

	public class LeaderboardEntryList {

		private readonly List<LeaderboardEntry> entries;

		internal LeaderboardEntryList(List<LeaderboardEntry> entries) {
			this.entries = entries;
		}

		public int Count {
			get { return entries.Count; }
		}

		public LeaderboardEntry this[int index] {
			get { return entries[index]; }
		}
	}
}
