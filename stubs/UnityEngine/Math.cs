// Stand-in for the Unity engine's value types (vectors, colours, rectangles, Mathf): the members
// that the game's scripts use. Not Unity's code.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float _x, float _y) { x = _x; y = _y; }

		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator -(Vector2 _a) { return new Vector2(-_a.x, -_a.y); }
		public static Vector2 operator *(Vector2 _a, float _d) { return new Vector2(_a.x * _d, _a.y * _d); }
		public static Vector2 operator *(float _d, Vector2 _a) { return _a * _d; }
		/// <summary>
		/// Equality here is exact on each component, unlike Unity, whose Vector2 == treats two
		/// vectors as equal when the squared length of their difference is below a tiny epsilon;
		/// vectors that differ only by float rounding compare unequal in this stub.
		/// </summary>
		public static bool operator ==(Vector2 _a, Vector2 _b) { return _a.x == _b.x && _a.y == _b.y; }
		public static bool operator !=(Vector2 _a, Vector2 _b) { return !(_a == _b); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0f); }

		public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t)
		{
			_t = Mathf.Clamp01(_t);
			return new Vector2(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t);
		}

		public override bool Equals(object _o) { return _o is Vector2 lV && this == lV; }
		public override int GetHashCode() { return HashCode.Combine(x, y); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public Vector3(float _x, float _y) : this(_x, _y, 0f) { }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		/// <summary>
		/// Exact comparison of all three components, unlike Unity's Vector3 ==, which also counts
		/// vectors within a tiny epsilon of each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 _a, Vector3 _b) { return _a.x == _b.x && _a.y == _b.y && _a.z == _b.z; }
		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

		public static float Distance(Vector3 _a, Vector3 _b)
		{
			Vector3 lD = _a - _b;
			return (float)Math.Sqrt(lD.x * lD.x + lD.y * lD.y + lD.z * lD.z);
		}

		public override bool Equals(object _o) { return _o is Vector3 lV && this == lV; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static bool operator ==(Color _l, Color _r) { return _l.r == _r.r && _l.g == _r.g && _l.b == _r.b && _l.a == _r.a; }
		public static bool operator !=(Color _l, Color _r) { return !(_l == _r); }
		public static implicit operator Color32(Color _c)
		{
			return new Color32((byte)Math.Round(Mathf.Clamp01(_c.r) * 255), (byte)Math.Round(Mathf.Clamp01(_c.g) * 255), (byte)Math.Round(Mathf.Clamp01(_c.b) * 255), (byte)Math.Round(Mathf.Clamp01(_c.a) * 255));
		}

		public override bool Equals(object _o) { return _o is Color lC && this == lC; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
		public override string ToString() { return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte _r, byte _g, byte _b, byte _a) { r = _r; g = _g; b = _b; a = _a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
	}

	public struct Mathf
	{
		public static int CeilToInt(float _f) { return (int)Math.Ceiling(_f); }
		public static int Clamp(int _value, int _min, int _max) { return Math.Min(Math.Max(_value, _min), _max); }
		public static float Clamp01(float _value) { return Math.Min(Math.Max(_value, 0f), 1f); }
		public static int Max(int _a, int _b) { return Math.Max(_a, _b); }
		public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
	}
}
