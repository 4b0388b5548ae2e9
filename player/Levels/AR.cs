using UnityEngine;

public static partial class Levels
{
	public static void AR()
	{
		Build.MainCamera(new Vector3(0, 1, -10), new Vector3(0, 1, 0));
	}
}
