using System;
using UnityEngine;

/// Helpers the level builders share: objects, placeholder art, the main camera, ScreenPrints and the pet body.
public static class Build
{
	/// An object named so, under a parent, at a local position.
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// A blank placeholder texture of the given size.
	public static Texture2D Tex(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	public static AudioClip Clip(string name) { return new AudioClip(name); }

	/// A box of the given size with a renderer and a collider.
	public static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject go = Obj(name, parent, position.x, position.y, position.z);
		Add<BoxCollider>(go, b => b.size = size);
		Add<Renderer>(go);
		return go;
	}

	/// "Main Camera", tagged MainCamera, at a position looking at a point.
	public static GameObject MainCamera(Vector3 position, Vector3 lookAt)
	{
		GameObject go = Obj("Main Camera", null, position.x, position.y, position.z);
		go.tag = "MainCamera";
		Add<Camera>(go);
		go.transform.LookAt(lookAt);
		return go;
	}

	/// ScreenPrints with children Text1..Text10, each a GUIText down the left of the screen.
	public static GameObject ScreenPrints()
	{
		GameObject go = Obj("ScreenPrints");
		for (int i = 1; i <= 10; i++) Add<GUIText>(Obj("Text" + i, go, 0.01f, 1 - 0.04f * i, 0));
		Add<ScreenPrints>(go);
		return go;
	}

	const string Head = "VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head";

	/// The pet body: a root named after the pet, tagged Vippet, standing at a position, about a unit tall.
	public static GameObject Pet(string name, Vector3 position)
	{
		GameObject root = Obj(name, null, position.x, position.y, position.z);
		root.tag = "Vippet";
		Add<AudioSource>(root);
		Add<Rigidbody>(root, r => r.isKinematic = true);
		Add<RandomAnimStart>(root);
		GameObject cos = Obj("VippetsCos", root);
		Add<Animation>(cos, a => { a.wrapMode = WrapMode.Loop; a.clip = new AnimationClip("idle"); });
		GameObject bone = cos;
		foreach (string b in new[] { "VippetBones", "VippetBones Pelvis", "VippetBones Spine", "VippetBones Spine1", "VippetBones Neck", "VippetBones Head" })
			bone = Obj(b, bone, 0, bone == cos ? 0 : 0.15f, 0);
		GameObject cabell = Obj("Cabell", bone, 0, 0.1f, 0);
		Add<Animation>(cabell, a => { a.wrapMode = WrapMode.Loop; a.clip = new AnimationClip("Idle"); });
		GameObject osRoot = Obj("Cabell" + name + "OsRoot", cabell);
		string[] hair = { "OsCabelBL", "OsCabelBR", "OsCabellML", "OsCabellMR", "OsFlequiL", "OsFlequiR", "OsFlequiM" };
		for (int i = 0; i < hair.Length; i++)
			Obj("Cabell" + name + hair[i], osRoot, (i % 3 - 1) * 0.1f, i < 4 ? -0.1f : 0.1f, i < 4 ? -0.1f : 0.1f);
		Obj("VippetBones Ponytail1", bone, -0.15f, 0.05f, 0);
		Obj("VippetBones Ponytail2", bone, 0.15f, 0.05f, 0);
		Add<Renderer>(Obj("ParpellaEs", bone, -0.05f, 0, 0.12f)).enabled = false;
		Add<Renderer>(Obj("ParpellaDr", bone, 0.05f, 0, 0.12f)).enabled = false;
		Add<Renderer>(Obj("Target", root));
		Obj("RayOrigin", root, 0, 0.5f, 0.4f);
		GameObject col = Obj("Collider", root);
		col.tag = "Vippet";
		Add<CapsuleCollider>(col, c => { c.center = new Vector3(0, 0.5f, 0); c.radius = 0.35f; c.height = 1; });
		GameObject needs = Obj("NeedsHolder", root, 0, 1.4f, 0);
		foreach (string n in new[] { "Eat", "Sleep", "Play", "Comb" }) Add<Renderer>(Obj(n, needs)).enabled = false;
		GameObject shadow = Obj("Shadow", root);
		Add<Renderer>(shadow);
		Add<Shadow>(shadow);
		return root;
	}

	/// The head bone of a pet built by Pet.
	public static Transform PetHead(GameObject pet) { return pet.transform.Find(Head); }
}
