// Stand-in for UnityScript's built-in functions that the game's scripts call.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>Truncates toward zero.</summary>
		public static int parseInt(float value) { return (int)value; }
	}
}
