// Stand-in for the Unity engine's components: audio, lights, rendering, camera, particles and a sphere collider.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	// The speaker's stand-in: one line when a clip starts or stops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public void Play()
		{
			playing = true;
			Console.WriteLine("[Audio] " + name + " plays " + (clip ? clip.name : "nothing") + (loop ? ", looping" : ""));
		}

		public void Stop()
		{
			if(playing)
			{
				Console.WriteLine("[Audio] " + name + " stops " + (clip ? clip.name : "nothing"));
			}
			playing = false;
		}
	}

	public class Light : Behaviour
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material
	{
		public Texture mainTexture;
		public int renderQueue;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		public Material sharedMaterial
		{
			get { return material; }
		}
	}

	public class Camera : Behaviour
	{
		// The camera tagged MainCamera.
		public static Camera main
		{
			get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
	}

	public class ParticleSystem : Component
	{
		public class MainModule
		{
			public float duration = 1;
		}

		public MainModule main = new MainModule();

		public void Play()
		{
			Console.WriteLine("[Particles] " + name + " plays at " + transform.position);
		}
	}

	// A sphere; the host sends OnTriggerEnter when two of them meet.
	public class Collider : Component
	{
		public float radius = .5f;
		public bool isTrigger;
	}
}
