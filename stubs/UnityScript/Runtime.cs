// Stand-in for the UnityScript/Boo runtime (no Unity needed): UnityScript.Lang.Array,
// UnityScript.Lang.UnityRuntimeServices, Boo.Lang.ICallable and Boo.Lang.Runtime.RuntimeServices,
// limited to what the compiled game scripts call. Leaves out: the rest of the JS Array API
// (Pop, Splice, Sort, Join, Concat, ToBuiltin, ...), duck-typed member invocation, operator
// dispatch, user-defined implicit conversions in Coerce, and the rest of the Boo runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityScript.Lang
{
    public class Array : CollectionBase
    {
        public Array() { }
        public Array(params object[] items) { if (items != null) foreach (object o in items) InnerList.Add(o); }
        public Array(int capacity) : base(capacity) { }
        public Array(IEnumerable items) { if (items != null) foreach (object o in items) InnerList.Add(o); }

        public int length => InnerList.Count;
        public object this[int index] { get => InnerList[index]; set => InnerList[index] = value; }

        public void Add(object value) => InnerList.Add(value);
        public void Add(object value, params object[] items)
        {
            InnerList.Add(value);
            if (items != null) foreach (object o in items) InnerList.Add(o);
        }

        /// <summary>Inserts value and items at the front (keeping their order); returns the new length.</summary>
        public int Unshift(object value, params object[] items)
        {
            InnerList.Insert(0, value);
            if (items != null) for (int i = 0; i < items.Length; i++) InnerList.Insert(i + 1, items[i]);
            return InnerList.Count;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append(Convert.ToString(InnerList[i], CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }
    }

    public static class UnityRuntimeServices
    {
        /// <summary>Enumerator for a UnityScript for-in loop: a snapshot of the items, so the loop body may
        /// change the collection (e.g. destroy or unparent children). null gives an empty enumerator.</summary>
        public static IEnumerator GetEnumerator(object o)
        {
            if (o == null) return new List<object>().GetEnumerator();
            if (o is IEnumerable e)
            {
                var items = new List<object>();
                foreach (object item in e) items.Add(item);
                return items.GetEnumerator();
            }
            throw new ArgumentException("Cannot iterate over " + o.GetType().FullName);
        }

        /// <summary>No-op. The compiler calls this after assigning the loop variable; it only matters for
        /// writing modified value types back into arrays, which the game scripts do not rely on.</summary>
        public static void Update(IEnumerator e, object newValue) { }
    }
}

namespace Boo.Lang
{
    public interface ICallable { object Call(object[] args); }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        static bool IsNumeric(object o)
        {
            switch (Convert.GetTypeCode(o))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default: return false;
            }
        }

        /// <summary>Converts value to toType: null stays null, assignable values pass through, primitives
        /// (numbers, bool, string) convert with the invariant culture; anything else throws InvalidCastException.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null) return null;
            if (toType.IsInstanceOfType(value)) return value;
            if ((toType.IsPrimitive || toType == typeof(string) || toType == typeof(decimal)) && value is IConvertible)
                return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            throw new InvalidCastException("Cannot cast " + value.GetType().FullName + " to " + toType.FullName);
        }

        public static int UnboxInt32(object o) => Convert.ToInt32(o, CultureInfo.InvariantCulture);
        public static float UnboxSingle(object o) => Convert.ToSingle(o, CultureInfo.InvariantCulture);
        public static bool UnboxBoolean(object o) => Convert.ToBoolean(o, CultureInfo.InvariantCulture);

        public static bool EqualityOperator(object a, object b)
        {
            if (a == null && b == null) return true;
            // Engine objects use the engine's == (a destroyed object equals null). Checked before the
            // one-null rule so that comparing a destroyed object with null gives true.
            if (a is UnityEngine.Object || b is UnityEngine.Object)
            {
                if ((a == null || a is UnityEngine.Object) && (b == null || b is UnityEngine.Object))
                    return (UnityEngine.Object)a == (UnityEngine.Object)b;
                return false;
            }
            if (a == null || b == null) return false;
            if (IsNumeric(a) && IsNumeric(b))
                return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
            return a.Equals(b);
        }

        public static bool ToBool(object o)
        {
            if (o == null) return false;
            if (o is bool b) return b;
            if (o is UnityEngine.Object u) return u;
            if (o is string s) return s.Length > 0;
            if (IsNumeric(o)) return Convert.ToDouble(o, CultureInfo.InvariantCulture) != 0.0;
            return true;
        }
    }
}
