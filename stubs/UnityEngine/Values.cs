// Unity's stand-in: the value types and small static helpers that the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion {
        public static Quaternion identity = new Quaternion(0f, 0f, 0f, 1f);

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Rect {
        public float width;
        public float height;
    }

    public struct Color {
        public static Color white = new Color(1f, 1f, 1f, 1f);

        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 color) { return new Color(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f); }
    }

    public struct Color32 {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class ColorUtility {
        public static bool TryParseHtmlString(string htmlString, out Color color) {
            color = Color.white;
            // Only #RRGGBB is accepted here; Unity also takes #RGB, #RGBA, #RRGGBBAA and color
            // names such as red.
            if (htmlString == null || htmlString.Length != 7 || htmlString[0] != '#' || !int.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, null, out int rgb))
                return false;

            color = new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255);
            return true;
        }
    }

    public static class Mathf {
        public const float Deg2Rad = (float)Math.PI / 180f;
        public const float Rad2Deg = 180f / (float)Math.PI;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public static class Screen {
        /// <summary>
        /// Fixed at 1920 by 1080, while Unity reports the real window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Time {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { Tab }

    public static class Input {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) {
            return keysDown.Contains(key);
        }

        public static void pressKey(KeyCode key) {
            keysDown.Add(key);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine("log: " + message);
        }
    }
}
