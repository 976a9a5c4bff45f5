// Stand-in for the Tapjoy SDK's purchase and reward requests that a placement hands the game.
namespace TapjoyUnity
{
	public class TJActionRequest
	{
		public bool IsCompleted { get; private set; }

		public void Completed()
		{
			IsCompleted = true;
		}
	}
}
