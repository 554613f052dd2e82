/// <summary>
/// Returns true when value occurs in values; a null array makes IndexOf throw.
/// </summary>
public static class Extensions {

	public static bool Contains (int[] values, int value) {
		return System.Array.IndexOf(values, value) >= 0;
	}
}
