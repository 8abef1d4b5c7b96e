// Stands in for the phone's vibrator, a device that can't be had here: it logs each pulse and its length.
namespace Helper
{
	public static class Vibrator
	{
		public static void vibrate (int milliseconds) { UnityEngine.Debug.Log("Vibrator: pulse of " + milliseconds + " ms"); }
	}
}
