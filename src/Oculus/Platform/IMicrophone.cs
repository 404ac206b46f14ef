/*
 * Microphone contract: Start and Stop capture, and Update returns an array of floats.
 */
namespace Oculus.Platform
{
	public interface IMicrophone
	{
		void Start();

		void Stop();

		float[] Update();
	}
}
