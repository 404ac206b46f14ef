// Stand-in for Oculus.Platform.Message and Message<T> of the Oculus Platform SDK: the answer to a
// request, either data or an error.
namespace Oculus.Platform {

	public abstract class Message {

		private readonly string error;

		internal Message(string error) {
			this.error = error;
		}

		public bool IsError {
			get { return error != null; }
		}
	}

	public class Message<T> : Message {

		public delegate void Callback(Message<T> message);

		private readonly T data;

		internal Message(T data, string error) : base(error) {
			this.data = data;
		}

		/// <summary>The answer's data; the default of T when IsError.</summary>
		public T Data {
			get { return data; }
		}
	}
}
