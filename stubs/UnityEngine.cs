// Stand-in for the Unity engine: what the scripts call, and the host's frame loop (Engine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
	public static Vector3 zero => default;
	public static Vector3 forward => new(0, 0, 1);
	public float magnitude => vec.Length();
	internal N.Vector3 vec => new(x, y, z);
	public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => a.vec + b.vec;
	public static Vector3 operator -(Vector3 a, Vector3 b) => a.vec - b.vec;
	public static Vector3 operator *(Vector3 a, float f) => a.vec * f;
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
	N.Quaternion q;
	public static implicit operator Quaternion(N.Quaternion q) => new() { q = q };
	const float Deg = MathF.PI / 180;
	internal Quaternion Inverse => N.Quaternion.Inverse(q);
	// z, then x, then y, as Unity turns
	public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg);
	public static Quaternion LookRotation(Vector3 f) => Euler(-MathF.Asin(f.y / f.magnitude) / Deg, MathF.Atan2(f.x, f.z) / Deg, 0);
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1));
	public static Quaternion operator *(Quaternion a, Quaternion b) => a.q * b.q;
	public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v.vec, a.q);
}

public struct RaycastHit { }

public record struct Rect(float x, float y, float width, float height);

public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, Space }

public static class Input
{
	public static HashSet<KeyCode> keys = new(); // held this frame
	public static bool anyKey => keys.Count > 0;
	public static bool GetKey(KeyCode key) => keys.Contains(key);
	/// <summary>
	/// Unity smooths keyboard axes, but this stub gives -1, 0 or 1 at once, and any axis but
	/// "Vertical" reads the right and left arrows.
	/// </summary>
	public static float GetAxis(string axis) => axis == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.DownArrow) : Axis(KeyCode.RightArrow, KeyCode.LeftArrow);
	static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
}

public static class GUI
{
	public static Vector3? click; // this frame's
	public static string drawn;
	public static bool Button(Rect r, string text)
	{
		drawn += $"[{text}] ";
		return click is Vector3 c && c.x >= r.x && c.x < r.x + r.width && c.y >= r.y && c.y < r.y + r.height;
	}
}

public static class Screen { public static int width = 800, height = 600; }
public static class Time { public static float deltaTime, fixedTime; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public static class Application
{
	public static string levelToLoad;
	/// <summary>
	/// Unity would load the level, but this stub only stores and logs the name, and Game.Main reads
	/// it.
	/// </summary>
	public static void LoadLevel(string name) { levelToLoad = name; Debug.Log("LoadLevel " + name); }
}

public static class Physics
{
	public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Engine.Colliders().Any(c =>
	{
		var to = (c.transform.position - origin).vec;
		float along = N.Vector3.Dot(to, N.Vector3.Normalize(direction.vec)), r2 = c.radius * c.radius, aside = to.LengthSquared() - along * along;
		return to.LengthSquared() >= r2 && along > 0 && aside <= r2 && along - MathF.Sqrt(r2 - aside) <= maxDistance;
	});
}

public class GameObject
{
	public static List<GameObject> all = new();
	public string name, tag;
	public Transform transform;
	internal List<Component> components = new();
	internal float destroyAt = float.MaxValue;
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
	public static GameObject Find(string name) => all.Find(g => g.name == name);
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
}

public class Component
{
	public GameObject gameObject;
	public bool enabled = true;
	public Transform transform => gameObject.transform;
	public string name => gameObject.name;
	public string tag => gameObject.tag;
	public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
	public void SendMessage(string method, object value) => gameObject.components.ForEach(c => Engine.Call(c, method, value));
	public static void Destroy(GameObject obj, float t) => obj.destroyAt = Time.fixedTime + t;
}

public class MonoBehaviour : Component { internal bool started; }
public class Renderer : Component { }

public class Transform : Component
{
	public Transform parent;
	public Vector3 localPosition;
	public Quaternion localRotation = N.Quaternion.Identity;
	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : parent.rotation.Inverse * (value - parent.position);
	}
	public Quaternion rotation
	{
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : parent.rotation.Inverse * value;
	}
	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 TransformDirection(Vector3 d) => rotation * d;
	public Vector3 InverseTransformDirection(Vector3 d) => rotation.Inverse * d;
	public void Rotate(Vector3 e) => localRotation = localRotation * Quaternion.Euler(e.x, e.y, e.z);
	/// <summary>
	/// Unity also takes "a/b" paths, but this stub finds only a direct child whose name matches
	/// exactly.
	/// </summary>
	public Transform Find(string name) => GameObject.all.Find(g => g.transform.parent == this && g.name == name)?.transform;
}

public class Collider : Component { public bool isTrigger; public float radius = 0.5f; }

public class CharacterController : Collider
{
	/// <summary>
	/// Unity's Move stops at colliders, but this one passes through them and only keeps y at or
	/// above 0.
	/// </summary>
	public void Move(Vector3 motion) { var p = transform.position + motion; transform.position = p with { y = Math.Max(p.y, 0) }; }
	/// <summary>
	/// Unity's SimpleMove also applies gravity, but this one drops y and adds none.
	/// </summary>
	public void SimpleMove(Vector3 speed) => Move(speed with { y = 0 } * Time.deltaTime);
}

public record AnimationState(bool enabled);

public class Animation : Component
{
	Dictionary<string, float> ends = new(); // each clip plays for 0.5 s
	public AnimationState this[string name] => new(ends.GetValueOrDefault(name) > Time.fixedTime);
	public void CrossFade(string name, float fade = 0.3f) { ends.Clear(); ends[name] = Time.fixedTime + 0.5f; }
}

public static class Engine
{
	static HashSet<(Collider, Collider)> touching = new();
	public static void Clear() { GameObject.all.Clear(); touching.Clear(); }
	internal static IEnumerable<Collider> Colliders() => GameObject.all.SelectMany(g => g.components.OfType<Collider>());
	internal static void Call(Component c, string method, params object[] args) =>
		c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.fixedTime += deltaTime;
		GUI.drawn = "";
		var scripts = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		foreach (var method in new[] { "Start", "Update", "OnGUI" })
		{
			foreach (var b in scripts.Where(b => b.enabled && (method != "Start" || !b.started)))
			{
				b.started = true;
				Call(b, method);
			}
		}
		var now = (from a in Colliders() from b in Colliders() where a != b && (a.isTrigger || b.isTrigger)
			&& (a.transform.position - b.transform.position).magnitude < a.radius + b.radius select (a, b)).ToHashSet();
		// Unity sends trigger events only when a Rigidbody is involved, but this stub needs none.
		foreach (var (a, b) in now.Except(touching))
		{
			a.SendMessage("OnTriggerEnter", b);
		}
		touching = now;
		GameObject.all.RemoveAll(Due);
	}

	static bool Due(GameObject g) => g.destroyAt <= Time.fixedTime || g.transform.parent != null && Due(g.transform.parent.gameObject);
}
