// Stand-in for the Unity engine's components that only keep state here: Camera, AudioSource,
// ParticleSystem, Animator, MeshRenderer, MeshFilter, and the Mesh, Material and Sprite assets.
// Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Host.Live<Camera>().Find(c => c.tag == "MainCamera"); }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(Material source) { color = source.color; }
        public Material() { }
    }

    public class MeshRenderer : Component
    {
        Material mOwn;
        public Material sharedMaterial = new Material();

        /// <summary>The object's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get { return mOwn ?? (mOwn = new Material(sharedMaterial)); }
            set { mOwn = value; }
        }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Sprite : Object { }
}
