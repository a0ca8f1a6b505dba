// Stand-in for Unity's value types and maths helpers, with only the members that are called. Not the engine.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		
		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}
	
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
		
		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}
	}
	
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;
		
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
	
	/// <summary>
	/// Unlike Unity's Ray, this one has no direction field, only an origin.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin;
	}
	
	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}
	
	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)System.Math.Floor(f);
		}
		
		public static float Round(float f)
		{
			return (float)System.Math.Round(f);
		}
		
		public static int RoundToInt(float f)
		{
			return (int)System.Math.Round(f);
		}
	}
	
	public static class Random
	{
		private static System.Random random = new System.Random();
		
		// The maximum is excluded.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
