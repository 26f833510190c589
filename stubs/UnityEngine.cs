// Plain stand-in for the Unity engine, with only what the script and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Only a null check here; Unity also gives false for destroyed objects.
		/// </summary>
		public static implicit operator bool(Object o) {return o != null;}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Clones only the one component onto a new object, without a deep copy, while Unity
			// copies the whole object with all its components.
			Component c = new GameObject().Add((Component)original.MemberwiseClone());
			c.transform.position = position;
			c.transform.rotation = rotation;
			return c;
		}
		public static T[] FindObjectsOfType<T>() {return GameObject.all.SelectMany(g => g.components.OfType<T>()).ToArray();}
	}
	
	public static class Application {
		/// <summary>
		/// Ignores the index and clears the level at once; Unity loads the scene at the end of the
		/// frame.
		/// </summary>
		public static void LoadLevel(int index) {GameObject.all.Clear(); Time.timeSinceLevelLoad = 0;}
	}
	
	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public int layer;
		public GameObject() {all.Add(this); transform = AddComponent<Transform>();}
		public T AddComponent<T>() where T : Component, new() {return (T)Add(new T());}
		internal Component Add(Component c) {c.gameObject = this; components.Add(c); return c;}
		public T GetComponent<T>() {return components.OfType<T>().FirstOrDefault();}
		/// <summary>
		/// A message with no receiver is silently ignored here; Unity by default logs an error.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component c in components) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(c, null);
			}
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform {get {return gameObject.transform;}}
		public AudioSource audio {get {return GetComponent<AudioSource>();}}
		public T GetComponent<T>() {return gameObject.GetComponent<T>();}
		/// <summary>
		/// Searches only this object, while Unity also searches its children.
		/// </summary>
		public T GetComponentInChildren<T>() {return GetComponent<T>();}
	}
	
	public class MonoBehaviour : Component {}
	
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 eulerAngles {get {return rotation.eulerAngles;} set {rotation = Quaternion.Euler(value.x, value.y, value.z);}}
		public Vector3 forward {get {return rotation * new Vector3(0, 0, 1);}}
		public Vector3 TransformDirection(Vector3 direction) {return rotation * direction;}
		public void LookAt(Transform target) {LookAt(target.position);}
		public void LookAt(Vector3 point) {
			Vector3 d = point - position;
			rotation = Quaternion.Euler((float)Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) / Mathf.Deg2Rad, (float)Math.Atan2(d.x, d.z) / Mathf.Deg2Rad, 0);
		}
		// Adds the angles: right for a turn about x with no roll.
		public void Rotate(float x, float y, float z) {eulerAngles += new Vector3(x, y, z);}
		public void Translate(float x, float y, float z) {position += rotation * new Vector3(x, y, z);}
	}
	
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {this.x = x; this.y = y; this.z = z;}
		public float this[int i] {get {return i == 0 ? x : i == 1 ? y : z;}}
		public float magnitude {get {return (float)Math.Sqrt(x * x + y * y + z * z);}}
		public void Normalize() {if (magnitude > 0) this = this * (1 / magnitude);}
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {return a + (b - a) * t;}
		public static Vector3 operator +(Vector3 a, Vector3 b) {return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);}
		public static Vector3 operator -(Vector3 a, Vector3 b) {return a + -b;}
		public static Vector3 operator -(Vector3 a) {return a * -1;}
		public static Vector3 operator *(Vector3 a, float d) {return new Vector3(a.x * d, a.y * d, a.z * d);}
		public override string ToString() {return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);}
	}
	
	// Euler angles in degrees, 0..360, applied about z, x, then y.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) {return new Quaternion {eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z))};}
		static float Wrap(float degrees) {return (degrees % 360 + 360) % 360;}
		// Each angle the shorter way round.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			Vector3 d = b.eulerAngles - a.eulerAngles;
			d = a.eulerAngles + new Vector3(Wrap(d.x + 180) - 180, Wrap(d.y + 180) - 180, Wrap(d.z + 180) - 180) * t;
			return Euler(d.x, d.y, d.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 a = q.eulerAngles * Mathf.Deg2Rad;
			N.Vector3 w = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), N.Quaternion.CreateFromYawPitchRoll(a.y, a.x, a.z));
			return new Vector3(w.X, w.Y, w.Z);
		}
	}
	
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {this.origin = origin; this.direction = direction;}
	}
	
	public struct RaycastHit {public Vector3 point, normal; public BoxCollider collider; public Rigidbody rigidbody;}
	
	// Axis-aligned, centred on its object.
	public class BoxCollider : Component {public Vector3 size;}
	
	public static class Physics {
		/// <summary>
		/// Tests only axis-aligned box colliders and ignores their rotation.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				// Where it enters and leaves each axis's slab.
				float near = 0, far = maxDistance;
				int face = -1;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i] - box.transform.position[i], h = box.size[i] / 2, d = ray.direction[i];
					float t1 = (-h - o) / d, t2 = (h - o) / d;
					if (Math.Min(t1, t2) > near) {near = Math.Min(t1, t2); face = i;}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (face < 0 || !(near <= far) || (layerMask & 1 << box.gameObject.layer) == 0) continue;
				hit.point = ray.origin + ray.direction * near;
				hit.normal = new Vector3(face == 0 ? 1 : 0, face == 1 ? 1 : 0, face == 2 ? 1 : 0) * -Math.Sign(ray.direction[face]);
				hit.collider = box;
				hit.rigidbody = box.GetComponent<Rigidbody>();
				maxDistance = near;
			}
			return hit.collider;
		}
	}
	
	// Stands on a box top met in the step's fall; no sideways collision.
	public class CharacterController : Component {
		public bool isGrounded;
		public void Move(Vector3 motion) {
			Vector3 p = transform.position + motion;
			RaycastHit hit = new RaycastHit();
			isGrounded = motion.y <= 0 && Physics.Raycast(new Ray(new Vector3(p.x, p.y - motion.y + 0.01f, p.z), new Vector3(0, -1, 0)), out hit, 0.01f - motion.y, -1);
			if (isGrounded) p.y = hit.collider.transform.position.y + hit.collider.size.y / 2;
			transform.position = p;
		}
	}
	
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		/// <summary>
		/// Ignores isKinematic, and velocity never moves the body, while Unity ignores forces on
		/// kinematic bodies and simulates the rest.
		/// </summary>
		public void AddForce(Vector3 force) {velocity += force * Time.deltaTime;}
	}
	
	public static class Time {public const float deltaTime = 0.02f; public static float timeSinceLevelLoad;}
	
	public static class Mathf {
		public const float Deg2Rad = (float)Math.PI / 180;
		public static float Abs(float f) {return Math.Abs(f);}
	}
	
	public class Camera : Component {public float fieldOfView = 60;}
	public class Renderer : Component {public Material material = new Material();}
	public class Material {public Color color;}
	public enum Color {red, green}
	public class ParticleEmitter : Component {public float minEmission, maxEmission; public Vector3 localVelocity;}
	public class AudioClip : Object {public string name;}
	// Silent: Play only marks it playing.
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		public void Play() {isPlaying = true;}
		public void PlayOneShot(AudioClip clip) {}
	}
}
