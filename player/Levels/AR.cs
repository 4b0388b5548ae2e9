using UnityEngine;

public static partial class Levels
{
	/// AR: the camera over ImageTarget, a plain object standing in for the tracked image; the pets on it and a back button.
	public static void AR()
	{
		Build.MainCamera(new Vector3(0, 1.5f, -4), new Vector3(0, 0.5f, 0));
		Build.Obj("ImageTarget");
		foreach (string name in salonPets)
		{
			GameObject pet = Build.Pet(name, Vector3.zero);
			Build.Add<VippetAR>(pet);
			Build.Add<VippetNeeds>(pet, n => n.nextNeedTimeIncrement = 10);
		}
		GameObject back = Build.Obj("BackButton", null, 0, 1, 0);
		Build.Add<GUITexture>(back, t => { t.texture = Build.Tex("arBack", 100, 50); t.pixelInset = new Rect(10, -60, 100, 50); });
		Build.Add<ChangeScene>(back, c => c.levelToChangeTo = "Peluqueria");
	}
}
