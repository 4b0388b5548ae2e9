// Stand-in for the UnityScript runtime pieces the converted scripts call: Boo's RuntimeServices and UnityScript's Array.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// UnityScript's "+": joins text when either side is a string, else adds numbers.
		public static object op_Addition(object a, object b)
		{
			if (a is string || b is string) return Convert.ToString(a, CultureInfo.InvariantCulture) + Convert.ToString(b, CultureInfo.InvariantCulture);
			if (a is int && b is int) return (int)a + (int)b;
			return Convert.ToDouble(a, CultureInfo.InvariantCulture) + Convert.ToDouble(b, CultureInfo.InvariantCulture);
		}

		public static string op_Addition(string a, object b) { return a + Convert.ToString(b, CultureInfo.InvariantCulture); }
		public static string op_Addition(object a, string b) { return Convert.ToString(a, CultureInfo.InvariantCulture) + b; }
		public static string op_Addition(string a, string b) { return a + b; }
	}
}

namespace UnityScript.Lang
{
	/// UnityScript's Array.
	public class Array
	{
		readonly object[] items;
		public Array(params object[] values) { items = values; }
		public int length { get { return items.Length; } }
		public object this[int i] { get { return items[i]; } }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o)
		{
			IEnumerable e = o as IEnumerable;
			return e != null ? e.GetEnumerator() : new object[] { o }.GetEnumerator();
		}
	}
}
