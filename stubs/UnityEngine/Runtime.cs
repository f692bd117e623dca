/*
 * Stand-in for the Unity engine (written for this project, not Unity's code): time, input, camera,
 * animation, sound, saved settings, the log and scene loading. Nothing is drawn and nothing is heard:
 * each clip played is written to the log, marked when muted.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Input
    {
        /// <summary>Set by the host, in screen pixels.</summary>
        public static Vector3 mousePosition;
    }

    /// <summary>An orthographic camera centred on its transform.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            return new Vector3(transform.position.x + (position.x - pixelWidth / 2f) * unitsPerPixel, transform.position.y + (position.y - pixelHeight / 2f) * unitsPerPixel, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            return new Vector3(pixelWidth / 2f + (position.x - transform.position.x) * pixelsPerUnit, pixelHeight / 2f + (position.y - transform.position.y) * pixelsPerUnit, 0);
        }
    }

    /// <summary>
    /// Remembers the last trigger and state. A state may carry an animation event, a method and an int
    /// that are sent to the object when the state plays, as a clip's event is in Unity.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, (string method, int value)> events = new Dictionary<string, (string, int)>();

        public string lastTrigger { get; private set; }
        public string state { get; private set; }

        public void SetEvent(string stateName, string functionName, int intParameter)
        {
            events[stateName] = (functionName, intParameter);
        }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public void Play(string stateName)
        {
            state = stateName;
            if (events.TryGetValue(stateName, out var animationEvent))
            {
                gameObject.SendMessage(animationEvent.method, animationEvent.value);
            }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip?.name + (mute ? " (muted)" : ""));
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>Ints saved in a file, one "key=value" a line, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        /// <summary>The file; setting it loads what that file holds.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                {
                    int split = line.LastIndexOf('=');
                    values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            return Values().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, every object not kept by DontDestroyOnLoad goes and the scene is built.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
