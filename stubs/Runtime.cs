// Stand-in for the UnityScript runtime pieces the converted scripts call: Boo's RuntimeServices and UnityScript's Array.
using System;
using System.Collections;
using System.Collections.Generic;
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

		/// Converts a value to the given type: a cast where it already fits, else a numeric or text conversion.
		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot cast " + value.GetType().Name + " to " + type.Name);
		}
	}
}

namespace UnityScript.Lang
{
	/// UnityScript's growable Array.
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(params object[] values) { items.AddRange(values); }
		public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }
		public int length { get { return items.Count; } }
		public object this[int i] { get { return items[i]; } set { items[i] = value; } }
		public void Add(object value) { items.Add(value); }
		public void Push(object value) { items.Add(value); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public static implicit operator Array(System.Array values) { return values == null ? null : new Array((IEnumerable)values); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o)
		{
			IEnumerable e = o as IEnumerable;
			return e != null ? e.GetEnumerator() : new object[] { o }.GetEnumerator();
		}

		/// Writes a loop variable back into its collection; the collections here hold references, so there is nothing to write.
		public static void Update(IEnumerator enumerator, object value) { }
	}
}
