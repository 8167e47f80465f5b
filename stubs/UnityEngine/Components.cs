// Stand-in for the Unity engine (part 9: physics, audio, animation, particles, cameras, lights, renderers: they hold values, nothing is simulated or drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>No simulation: a force changes the velocity at once, as one physics step of fixedDeltaTime would.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float maxAngularVelocity { get; set; } = 7f;
		public Vector3 centerOfMass { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Scale(force, mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity += Scale(torque, mode); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce((d + Vector3.up * upwardsModifier).normalized * explosionForce * falloff, mode);
		}
		Vector3 Scale(Vector3 f, ForceMode mode)
		{
			float m = mass <= 0f ? 1f : mass;
			switch (mode)
			{
				case ForceMode.Force: return f * Time.fixedDeltaTime / m;
				case ForceMode.Impulse: return f / m;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				default: return f;
			}
		}
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
		public float staticFriction2 { get; set; }
		public float bounciness { get; set; }
		public PhysicMaterialCombine frictionCombine { get; set; }
		public PhysicMaterialCombine bounceCombine { get; set; }
	}

	public abstract class Collider : Component
	{
		PhysicMaterial mat;
		public bool enabled { get; set; } = true;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public PhysicMaterial material { get { return mat ?? (mat = new PhysicMaterial(name)); } set { mat = value; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
	public class SphereCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
	}

	/// <summary>What the host hands to OnCollisionEnter/Stay/Exit (no physics makes one).</summary>
	public class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}

	/// <summary>No physics world: OverlapSphere finds the enabled colliders whose position lies in the sphere.</summary>
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}
	}

	public struct JointLimits
	{
		public float min { get; set; }
		public float max { get; set; }
	}

	public abstract class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public float breakForce { get; set; } = float.PositiveInfinity;
	}
	public class FixedJoint : Joint { }
	public struct JointDrive
	{
		public float positionSpring { get; set; }
		public float positionDamper { get; set; }
		public float maximumForce { get; set; }
	}
	public struct SoftJointLimit
	{
		public float limit { get; set; }
	}
	public class ConfigurableJoint : Joint
	{
		public JointDrive yDrive { get; set; }
		public SoftJointLimit linearLimit { get; set; }
	}
	public class HingeJoint : Joint
	{
		public Vector3 axis { get; set; } = Vector3.right;
		public JointLimits limits { get; set; }
		public bool useLimits { get; set; }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 relativeForce { get; set; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Plays nothing; isPlaying follows Play/Stop, and a clip that is not looped counts as ended once its length has passed.</summary>
	public class AudioSource : Behaviour
	{
		float startedAt = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public bool isPlaying
		{
			get
			{
				if (startedAt < 0f) return false;
				if (loop || clip == null || clip.length <= 0f) return true;
				return Time.time - startedAt < clip.length / Math.Max(Math.Abs(pitch), 0.01f);
			}
		}
		public void Play() { startedAt = Time.time; }
		public void PlayOneShot(AudioClip c) { }
		public void Stop() { startedAt = -1f; }
		public void Pause() { startedAt = -1f; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float time { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float speed { get; set; } = 1f;
		public bool enabled { get; set; }
		public float length { get { return clip == null ? 0f : clip.length; } }
	}

	/// <summary>Legacy animation: holds the clips and which one plays; poses nothing.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationState current;
		float startedAt;
		public AnimationClip clip { get; set; }
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.FirstOrDefault(x => x.name == name);
				if (s != null) return s;
				s = new AnimationState { clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name }, name = name };
				states.Add(s);
				return s;
			}
		}
		public bool isPlaying
		{
			get { return current != null && current.enabled && (Time.time - startedAt) * Math.Abs(current.speed) < current.length; }
		}
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string n)
		{
			current = this[n];
			current.enabled = true;
			startedAt = Time.time;
			return true;
		}
		public void CrossFade(string n) { Play(n); }
		public void CrossFade(string n, float fadeLength) { Play(n); }
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; current = null; }
		public void Sample() { }
		public IEnumerator GetEnumerator()
		{
			if (clip != null) { AnimationState s = this[clip.name]; }
			return states.ToArray().GetEnumerator();
		}
	}

	/// <summary>Holds parameters and the state last played; runs no state machine.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed { get; set; } = 1f;
		string playing;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void Play(string stateName) { playing = stateName; }
	}

	/// <summary>Emits nothing; holds its settings and whether it plays.</summary>
	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public float startRotation { get; set; }
		public bool loop { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		IEnumerable<ParticleSystem> Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
	}

	public abstract class Renderer : Component
	{
		Material[] mats;
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material material
		{
			get { if (mats == null || mats.Length == 0) mats = new[] { new Material { name = name } }; return mats[0]; }
			set { mats = new[] { value }; }
		}
		public Material[] materials { get { Material first = material; return mats; } set { mats = value; } }
	}
	public class MeshRenderer : Renderer { }

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
	}

	/// <summary>Draws nothing; maps screen and world points through an orthographic view of orthographicSize.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }

		/// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera[] all = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
				return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float hh = orthographicSize, hw = hh * Aspect;
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * hw, (p.y / Screen.height * 2f - 1f) * hh, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = orthographicSize == 0f ? 1f : orthographicSize, hw = hh * Aspect;
			return new Vector3((local.x / hw + 1f) * 0.5f * Screen.width, (local.y / hh + 1f) * 0.5f * Screen.height, local.z);
		}
	}
}
