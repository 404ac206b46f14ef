// Stand-in for Oculus.Platform.Request and Request<T> of the Oculus Platform SDK. The service
// answers each request when it is made, but the answers wait in a queue until RunCallbacks
// delivers them, in the order the requests were made.
using System.Collections.Generic;

namespace Oculus.Platform {

	public abstract class Request {

		private static readonly List<Request> queue = new List<Request>();

		/// <summary>Requests made and not yet delivered (host/tests).</summary>
		public static int pendingCount {
			get { return queue.Count; }
		}

		/// <summary>
		/// Delivers the requests queued before this call. Requests made by the callbacks themselves
		/// wait for the next call, so a callback that retries on error cannot loop here forever.
		/// </summary>
		public static void RunCallbacks() {
			int count = queue.Count;
			if (count == 0) {
				return;
			}
			List<Request> due = queue.GetRange(0, count);
			queue.RemoveRange(0, count);
			foreach (Request request in due) {
				request.Deliver();
			}
		}

		internal static void ClearQueue() {
			queue.Clear();
		}

		protected void Enqueue() {
			queue.Add(this);
		}

		protected abstract void Deliver();
	}

	public class Request<T> : Request {

		private readonly Message<T> answer;
		private Message<T>.Callback callback;

		internal Request(Message<T> answer) {
			this.answer = answer;
			Enqueue();
		}

		/// <summary>Sets the callback that RunCallbacks calls with this request's answer.</summary>
		public Request<T> OnComplete(Message<T>.Callback callback) {
			this.callback = callback;
			return this;
		}

		protected override void Deliver() {
			if (callback != null) {
				callback(answer);
			}
		}
	}
}
