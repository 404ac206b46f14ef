// Stand-in for Oculus.Platform.Leaderboards of the Oculus Platform SDK: a small in-memory
// leaderboard service. A board per name, one entry per user; a board holds only what was written.
// The host keeps the boards in a file between starts, as a server keeps its entries.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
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

		private static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { IncludeFields = true };

		internal static void Clear() {
			boards.Clear();
			writes = 0;
		}

		// ---- host-facing part (not the SDK's names) ----

		/// <summary>Replaces the boards with those kept in the file, when there is one.</summary>
		public static void Load(string path) {
			Clear();
			if (!File.Exists(path)) {
				return;
			}
			Dictionary<string, List<Stored>> kept =
				JsonSerializer.Deserialize<Dictionary<string, List<Stored>>>(File.ReadAllText(path), fileOptions);
			foreach (KeyValuePair<string, List<Stored>> board in kept) {
				boards[board.Key] = new Dictionary<string, Stored>();
				foreach (Stored entry in board.Value) {
					boards[board.Key][entry.userId] = entry;
					writes = System.Math.Max(writes, entry.order + 1);
				}
			}
		}

		/// <summary>Keeps every board, with the order of its writes, in the file.</summary>
		public static void Save(string path) {
			Dictionary<string, List<Stored>> kept = new Dictionary<string, List<Stored>>();
			foreach (KeyValuePair<string, Dictionary<string, Stored>> board in boards) {
				kept[board.Key] = new List<Stored>(board.Value.Values);
			}
			File.WriteAllText(path, JsonSerializer.Serialize(kept, fileOptions));
		}

		// ---- the SDK's members used by the game ----

		/// <summary>
		/// Stores the viewer's score on the board when it is higher than the stored one (or always
		/// with forceUpdate). The answer's Data says whether the stored entry changed.
		/// </summary>
		public static Request<bool> WriteEntry(string leaderboardName, long score, byte[] extraData, bool forceUpdate) {
			string error = Unavailable();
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
		/// or for CenteredOnViewerOrTop a window around the viewer's entry (the top when the viewer has
		/// none). The game asks only for the None filter, so the filter is not read.
		/// </summary>
		public static Request<LeaderboardEntryList> GetEntries(string leaderboardName, int limit, LeaderboardFilterType filter, LeaderboardStartAt startAt) {
			string error = Unavailable();
			if (error != null) {
				return new Request<LeaderboardEntryList>(new Message<LeaderboardEntryList>(null, error));
			}

			List<Stored> sorted = new List<Stored>();
			Dictionary<string, Stored> board;
			if (boards.TryGetValue(leaderboardName, out board)) {
				sorted.AddRange(board.Values);
			}
			sorted.Sort((a, b) => a.score != b.score ? b.score.CompareTo(a.score) : a.order.CompareTo(b.order));

			int viewer = sorted.FindIndex(e => e.userId == Core.viewerId);
			int count = System.Math.Max(0, System.Math.Min(limit, sorted.Count));
			int start = 0;
			if (startAt != LeaderboardStartAt.Top && viewer >= 0) {
				start = System.Math.Max(0, System.Math.Min(viewer - count / 2, sorted.Count - count));
			}

			List<LeaderboardEntry> page = new List<LeaderboardEntry>();
			for (int i = start; i < start + count; i++) {
				page.Add(new LeaderboardEntry(new User(sorted[i].userId), sorted[i].score, i + 1));
			}
			return new Request<LeaderboardEntryList>(new Message<LeaderboardEntryList>(new LeaderboardEntryList(page), null));
		}

		private static string Unavailable() {
			if (!Core.initialized) {
				return "platform not initialized";
			}
			if (!Core.reachable) {
				return "service unreachable";
			}
			return null;
		}
	}
}
