// Stand-in for Oculus.Platform.Leaderboards of the Oculus Platform SDK: a small in-memory
// leaderboard service. A board per name, one entry per user; a board holds only what was written.
using System.Collections.Generic;
using Oculus.Platform.Models;

namespace Oculus.Platform {

	public static class Leaderboards {

		private class Stored {
			public string userId;
			public long score;
			public long order; // when the score was stored: ties rank the earlier one first
		}

		private static readonly Dictionary<string, Dictionary<string, Stored>> boards =
			new Dictionary<string, Dictionary<string, Stored>>();
		private static long writes = 0;

		internal static void Clear() {
			boards.Clear();
			writes = 0;
		}

		/// <summary>
		/// Stores the viewer's score on the board when it is higher than the stored one (or always
		/// with forceUpdate). The answer's Data says whether the stored entry changed.
		/// </summary>
		public static Request<bool> WriteEntry(string leaderboardName, long score, byte[] extraData, bool forceUpdate) {
			string error = Unavailable(leaderboardName);
			if (error != null) {
				return new Request<bool>(new Message<bool>(false, error));
			}
			Dictionary<string, Stored> board;
			if (!boards.TryGetValue(leaderboardName, out board)) {
				board = new Dictionary<string, Stored>();
				boards[leaderboardName] = board;
			}
			Stored entry;
			bool changed = false;
			if (!board.TryGetValue(Core.viewerId, out entry)) {
				board[Core.viewerId] = new Stored { userId = Core.viewerId, score = score, order = writes++ };
				changed = true;
			} else if (score != entry.score && (forceUpdate || score > entry.score)) {
				entry.score = score;
				entry.order = writes++;
				changed = true;
			}
			return new Request<bool>(new Message<bool>(changed, null));
		}

		/// <summary>
		/// Reads up to limit entries, sorted by score (highest first) and ranked from 1: from the top,
		/// or a window around the viewer's entry (empty, or the top for CenteredOnViewerOrTop, when
		/// the viewer has none). There are no friend lists here, so the Friends filter keeps only the
		/// viewer's own entry.
		/// </summary>
		public static Request<LeaderboardEntryList> GetEntries(string leaderboardName, int limit, LeaderboardFilterType filter, LeaderboardStartAt startAt) {
			string error = Unavailable(leaderboardName);
			if (error == null && startAt != LeaderboardStartAt.Top && startAt != LeaderboardStartAt.CenteredOnViewer
				&& startAt != LeaderboardStartAt.CenteredOnViewerOrTop) {
				error = "unsupported start point " + startAt;
			}
			if (error != null) {
				return new Request<LeaderboardEntryList>(new Message<LeaderboardEntryList>(null, error));
			}

			List<Stored> sorted = new List<Stored>();
			Dictionary<string, Stored> board;
			if (boards.TryGetValue(leaderboardName, out board)) {
				foreach (Stored entry in board.Values) {
					if (filter != LeaderboardFilterType.Friends || entry.userId == Core.viewerId) {
						sorted.Add(entry);
					}
				}
			}
			sorted.Sort((a, b) => a.score != b.score ? b.score.CompareTo(a.score) : a.order.CompareTo(b.order));

			int viewer = sorted.FindIndex(e => e.userId == Core.viewerId);
			int count = System.Math.Max(0, System.Math.Min(limit, sorted.Count));
			int start = 0;
			if (startAt != LeaderboardStartAt.Top) {
				if (viewer >= 0) {
					start = System.Math.Max(0, System.Math.Min(viewer - count / 2, sorted.Count - count));
				} else if (startAt == LeaderboardStartAt.CenteredOnViewer) {
					count = 0;
				}
			}

			List<LeaderboardEntry> page = new List<LeaderboardEntry>();
			for (int i = start; i < start + count; i++) {
				page.Add(new LeaderboardEntry(new User(sorted[i].userId), sorted[i].score, i + 1));
			}
			return new Request<LeaderboardEntryList>(new Message<LeaderboardEntryList>(new LeaderboardEntryList(page), null));
		}

		private static string Unavailable(string leaderboardName) {
			if (!Core.initialized) {
				return "platform not initialized";
			}
			if (!Core.reachable) {
				return "service unreachable";
			}
			if (string.IsNullOrEmpty(leaderboardName)) {
				return "no leaderboard name";
			}
			if (string.IsNullOrEmpty(Core.viewerId)) {
				return "no signed-in user";
			}
			return null;
		}
	}
}
