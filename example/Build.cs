// The example's scene-building helpers: named objects, UI pieces, colliders, and placeholders for the fields a scene leaves unset.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	/// <summary>
	/// Creates the object and parents it without keeping world position, so it sits at its parent's
	/// local origin. The tag is set only when one is given, and the active flag is applied last.
	/// Every other helper here starts from this one.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sets the world position and returns the same object, so calls chain, e.g.
	/// Obj("Ground").At(0f, -0.5f, 0f).Box&lt;BoxCollider&gt;().
	/// </summary>
	public static GameObject At(this GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Adds one component and runs the optional setter on it before returning it, so fields can be
	/// wired inline.
	/// </summary>
	public static T With<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	public static Text Label(string name, GameObject parent = null, string text = "", bool active = true)
	{
		Text t = Obj(name, parent, active).With<Text>();
		t.text = text;
		return t;
	}

	public static Button Btn(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	/// <summary>
	/// Colliders are solid by default; pass true for triggers such as pickups and zones.
	/// </summary>
	public static T Box<T>(this GameObject go, bool trigger = false) where T : Collider
	{
		T c = go.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}

	public static AudioClip Clip(string name, float length = 1f) { return AudioClip.Create(name, length); }

	// Gives each unset GameObject, Transform, UI, clip and audio field of a script a placeholder named after the field.
	public static T Fill<T>(this T mb, bool active = false) where T : MonoBehaviour
	{
		// Only public instance fields are visited; private serialized fields are never filled.
		foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// A field that already holds a live object is left alone, and through Unity's
			// overloaded equality a destroyed object counts as unset. Non-Unity fields such as
			// ints pass this check but match no type below.
			if (f.GetValue(mb) is UnityEngine.Object o && o != null) continue;
			Type t = f.FieldType;
			object value = null;
			// Only GameObject placeholders honour active; the others are created active at the
			// scene root. For example, an unset Text field named scoreText gets a new object
			// scoreText holding an empty Text.
			if (t == typeof(GameObject)) value = Obj(f.Name, null, active);
			else if (t == typeof(Transform)) value = Obj(f.Name).transform;
			else if (t == typeof(Text)) value = Label(f.Name);
			else if (t == typeof(TextMesh)) value = Obj(f.Name).With<TextMesh>();
			else if (t == typeof(Image)) value = Obj(f.Name).With<Image>();
			else if (t == typeof(Button)) value = Btn(f.Name);
			else if (t == typeof(AudioClip)) value = Clip(f.Name);
			else if (t == typeof(AudioSource)) value = mb.GetComponent<AudioSource>() ?? mb.gameObject.AddComponent<AudioSource>();
			else if (t == typeof(Material)) value = new Material();
			// Fields of types not listed, arrays included, keep their current value.
			if (value != null) f.SetValue(mb, value);
		}
		return mb;
	}
}
