using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Shared helpers of the engine: the input layer gate, save files, XML serialization and
    /// screen rects in the touch space of _IxlaVelInput (origin top-left).
    /// </summary>
    public static class GameEngine
    {
        /// <summary>
        /// Only buttons whose layer equals this name react to touches.
        /// </summary>
        public static string CurrentLayer { get; set; }

        public static bool IsMessageOn { get; set; }

        /// <summary>
        /// True when a network interface other than loopback or tunnel is up.
        /// </summary>
        public static bool IsInternetConnection()
        {
            try
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception e)
            {
                MyDebug.LogWarning("GameEngine::IsInternetConnection => " + e.Message);
                return false;
            }
        }

        public static string Serialize(Type objectType, object serializableObject, SerializationType type)
        {
            if (type != SerializationType.XML)
            {
                MyDebug.LogError("GameEngine::Serialize => unsupported " + type);
                return string.Empty;
            }
            return XMLParsingClass.Serialize(objectType, serializableObject);
        }

        /// <summary>
        /// Returns null when the text is not a document of that type.
        /// </summary>
        public static object Deserialize(Type objectType, string serializedString, SerializationType type)
        {
            if (type != SerializationType.XML)
            {
                MyDebug.LogError("GameEngine::Deserialize => unsupported " + type);
                return null;
            }
            try
            {
                return XMLParsingClass.Deserialize(objectType, serializedString);
            }
            catch (Exception e)
            {
                MyDebug.LogWarning("GameEngine::Deserialize => " + e.Message);
                return null;
            }
        }

        public static bool SavePlayerData(string key, string data)
        {
            return XMLParsingClass.SavePlayerData(key, data);
        }

        /// <summary>
        /// False, with data unchanged, when nothing is stored under the key.
        /// </summary>
        public static bool LoadPlayerData(string key, ref string data)
        {
            if (!File.Exists(Application.persistentDataPath + "/" + key + ".xml"))
            {
                return false;
            }
            return XMLParsingClass.LoadPlayerData(key, ref data);
        }

        /// <summary>
        /// Waits in real time, so it also ends while timeScale is 0.
        /// </summary>
        public static IEnumerator Wait(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Screen rect of the renderer's (else the collider's) world bounds seen by cam, with y
        /// measured from the top of the screen.
        /// </summary>
        public static Rect GetBoundingRect(Transform target, Camera cam)
        {
            Renderer renderer = target.GetComponent<Renderer>();
            Collider collider = target.GetComponent<Collider>();
            if (cam == null || (renderer == null && collider == null))
            {
                return new Rect(0, 0, 0, 0);
            }
            Bounds bounds = renderer != null ? renderer.bounds : collider.bounds;
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f);
            Vector3 max = new Vector3(float.MinValue, float.MinValue, 0f);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = bounds.center + Vector3.Scale(bounds.extents,
                    new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 point = cam.WorldToScreenPoint(corner);
                min = Vector3.Min(min, point);
                max = Vector3.Max(max, point);
            }
            return new Rect(min.x, Screen.height - max.y, max.x - min.x, max.y - min.y);
        }

        public static bool Between(float value, float min, float max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// Copies src into output with nested dictionaries flattened to "parent:child" keys; list
        /// items are keyed by their index.
        /// </summary>
        public static void ReGenHashTableData(Dictionary<string, object> src, ref Dictionary<string, object> output, string prefix)
        {
            if (src == null)
            {
                return;
            }
            if (output == null)
            {
                output = new Dictionary<string, object>();
            }
            foreach (KeyValuePair<string, object> pair in src)
            {
                AddFlat(prefix + pair.Key, pair.Value, ref output);
            }
        }

        private static void AddFlat(string key, object value, ref Dictionary<string, object> output)
        {
            if (value is Dictionary<string, object>)
            {
                ReGenHashTableData((Dictionary<string, object>)value, ref output, key + ":");
            }
            else if (value is List<object>)
            {
                List<object> list = (List<object>)value;
                for (int i = 0; i < list.Count; i++)
                {
                    AddFlat(key + ":" + i, list[i], ref output);
                }
            }
            else
            {
                output[key] = value;
            }
        }
    }
}
