// Stand-in for the Unity engine, which can't run here: the objects and components that the game's
// scripts use, with only the members they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Base of everything in a scene; destroys and copies objects.</summary>
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Takes effect at the end of the frame in which t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            Host.dying.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>Copies a GameObject with its components into the scene, as active as the original.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject g = (GameObject)original;
            GameObject copy = new GameObject(g.name + "(Clone)") { tag = g.tag, active = g.active };
            copy.transform.position = position;
            copy.transform.localScale = g.transform.localScale;
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Component c in g.components)
            {
                Component k = (Component)clone.Invoke(c, null);
                k.gameObject = copy;
                k.awake = k.started = false;
                copy.components.Add(k);
            }
            return copy;
        }
    }

    /// <summary>An object in the scene, with a transform and a list of components.</summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.scene.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// As in the engine, a script whose field initializers throw is still added, with the fields
        /// from the throw on left at their defaults, and the exception is printed.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            Screen.constructing = true;
            try { typeof(T).GetConstructor(Type.EmptyTypes).Invoke(c, null); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.Message); }
            finally { Screen.constructing = false; }
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            return Host.scene.Find(g => g.active && g.name == name);
        }
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake, started;

        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
    }

    /// <summary>Base of the game's scripts.</summary>
    public class MonoBehaviour : Component
    {
        /// <summary>Takes the first step now and one more each frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.start(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.method(GetType(), methodName).Invoke(this, null));
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Position, rotation and scale; Translate moves in world axes, with no rotation applied.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    /// <summary>Only a flag here: no gravity is simulated.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    /// <summary>What OnCollisionEnter is told: the other object.</summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>A sound, known by its name.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Plays a clip: a sound that starts unmuted prints "sound" and the clip's name.</summary>
    public class AudioSource : Component
    {
        AudioClip playing;
        public bool loop;
        public bool mute;
        public bool isPlaying;

        /// <summary>Another clip stops the one that plays.</summary>
        public AudioClip clip
        {
            get { return playing; }
            set { if (value != playing) isPlaying = false; playing = value; }
        }

        public void Play()
        {
            isPlaying = true;
            if (!mute)
                PlayClipAtPoint(playing, transform.position);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null)
                Console.WriteLine("sound " + clip.name);
        }
    }

    /// <summary>An image, known by its name and size.</summary>
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    /// <summary>An image that a download can fill.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat { RGBA32, DXT5 }

    /// <summary>A font, known by its name.</summary>
    public class Font : Object
    {
    }
}
