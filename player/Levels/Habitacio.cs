using UnityEngine;

public static partial class Levels
{
	public static void Habitacio(string pet)
	{
		Build.MainCamera(new Vector3(0, 1, -10), new Vector3(0, 1, 0));
	}
}
