// Stand-in for the Unity engine's sound, rendering and physics components: data that the host
// sets as an engine would, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { UnityHost.OneShots.Add(clip ? clip.name : "<missing>"); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
		public void SetTexture(string propertyName, Texture texture) { values[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float drag;
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float rpm { get; internal set; }
		public float motorTorque, brakeTorque, steerAngle;
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.1f;
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
		internal WheelHit? groundHit;

		/// <summary>Gives the hit that the host set; false while it set none.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit ?? default(WheelHit);
			return groundHit.HasValue;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>Casts against the ground plane y = 0, the only collider that rays meet here.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d.y >= 0 || origin.y < 0) return false;
			float distance = origin.y / -d.y;
			if (distance > maxDistance) return false;
			hitInfo = new RaycastHit { point = origin + d * distance, distance = distance };
			return true;
		}
	}
}
