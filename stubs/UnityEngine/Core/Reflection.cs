// Stand-in helpers for Unity's reflection-driven parts: message lookup and the serialized-field rule used by Instantiate and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), (MethodInfo method, int args)> cache = new Dictionary<(Type, string), (MethodInfo, int)>();

		// A message method declared by the script or its base classes, public or private, with no or one parameter.
		internal static (MethodInfo method, int args) Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var found)) return found;
			for (Type t = type; found.method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = (m, m.GetParameters().Length); break; }
				}
			}
			return cache[(type, name)] = found;
		}

		// Calls it like Unity: an exception is printed and the frame goes on; a returned IEnumerator runs as a coroutine.
		internal static void Send(MonoBehaviour b, string name, object arg = null)
		{
			var (m, n) = Find(b.GetType(), name);
			if (m == null) return;
			try
			{
				if (m.Invoke(b, n == 0 ? null : new[] { arg }) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}
	}

	internal static class SerializedFields
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		// Unity's rule: public or [SerializeField], instance, not readonly, not [NonSerialized], of a serializable type; base classes first.
		internal static IEnumerable<FieldInfo> Of(Type type)
		{
			if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
			{
				var own = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)) own.Add(f);
				}
				list.InsertRange(0, own);
			}
			return cache[type] = list.ToArray();
		}

		static bool Serializable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t);
		}

		// Copies serialized fields as Instantiate does: containers, plain classes and structs holding references deep, Object references re-pointed through map.
		internal static void Copy(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Of(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case string _: return v;
				case ValueType _ when !Of(v.GetType()).Any(f => typeof(Object).IsAssignableFrom(f.FieldType)): return v;
				case Array a:
					Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList l:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) list.Add(CopyValue(x, map));
					return list;
				default:
					object copy = Activator.CreateInstance(v.GetType(), true);
					Copy(v, copy, map);
					return copy;
			}
		}
	}
}
