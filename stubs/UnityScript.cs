// A stand-in for UnityScript's runtime library, which no registry serves: its Array and parseInt.
namespace UnityScript.Lang
{
	// UnityScript's growable array, handed on to ArrayList
	public class Array : System.Collections.ArrayList
	{
	}

	public static class UnityBuiltins
	{
		// Truncates toward zero
		public static int parseInt(float value)
		{
			return (int)value;
		}
	}
}
