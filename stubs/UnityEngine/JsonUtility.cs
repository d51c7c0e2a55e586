// Stand-in for Unity's JsonUtility: Unity's field rules over System.Text.Json; object references as resource paths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) => ToJson(obj, false);

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				WriteObject(writer, obj, 0);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			// Any type is created here, Object-derived ones included. Unity's FromJson refuses
			// MonoBehaviour and ScriptableObject types, which have to go through
			// FromJsonOverwrite.
			object obj = Activator.CreateInstance(type, true);
			FromJsonOverwrite(json, obj);
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				ReadInto(doc.RootElement, objectToOverwrite);
			}
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static bool Supported(Type t, bool element = false)
		{
			if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			Type e = ElementType(t);
			if (e != null) return !element && ElementType(e) == null && Supported(e, true);
			return t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static void WriteObject(Utf8JsonWriter w, object obj, int depth)
		{
			w.WriteStartObject();
			foreach (FieldInfo f in SerializedFields.Of(obj.GetType()))
			{
				if (!Supported(f.FieldType) || (depth >= 10 && !f.FieldType.IsValueType)) continue;
				w.WritePropertyName(f.Name);
				WriteValue(w, f.GetValue(obj), f.FieldType, depth);
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
		{
			Type e = ElementType(t);
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object o = v as Object;
				// Object references are written as a resource path string, empty for none, and
				// read back through Resources. Unity writes them as an instance ID.
				w.WriteStringValue(o == null ? "" : Resources.PathOf(o));
			}
			else if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
			else if (t == typeof(float)) w.WriteNumberValue((float)v);
			else if (t == typeof(double)) w.WriteNumberValue((double)v);
			else if (t.IsEnum || t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
			else if (e != null)
			{
				w.WriteStartArray();
				if (v != null) foreach (object item in (IEnumerable)v) WriteValue(w, item, e, depth + 1);
				w.WriteEndArray();
			}
			else WriteObject(w, v ?? Activator.CreateInstance(t, true), depth + 1);
		}

		static void ReadInto(JsonElement el, object obj)
		{
			if (el.ValueKind != JsonValueKind.Object) return;
			foreach (FieldInfo f in SerializedFields.Of(obj.GetType()))
			{
				if (!Supported(f.FieldType) || !TryGet(el, f, out JsonElement v)) continue;
				f.SetValue(obj, ReadValue(v, f.FieldType, f.GetValue(obj)));
			}
		}

		static bool TryGet(JsonElement el, FieldInfo f, out JsonElement v)
		{
			if (el.TryGetProperty(f.Name, out v)) return true;
			foreach (FormerlySerializedAsAttribute old in f.GetCustomAttributes<FormerlySerializedAsAttribute>())
				if (el.TryGetProperty(old.oldName, out v)) return true;
			return false;
		}

		static object ReadValue(JsonElement v, Type t, object existing)
		{
			if (typeof(Object).IsAssignableFrom(t)) return v.ValueKind == JsonValueKind.String ? Resolve(v.GetString(), t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : "";
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True;
			if (t == typeof(float)) return v.GetSingle();
			if (t == typeof(double)) return v.GetDouble();
			if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(v.GetInt64(), t);
			Type e = ElementType(t);
			if (e == null)
			{
				object target = existing ?? (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t));
				ReadInto(v, target);
				return target;
			}
			List<object> items = new List<object>();
			if (v.ValueKind == JsonValueKind.Array)
				foreach (JsonElement item in v.EnumerateArray()) items.Add(ReadValue(item, e, null));
			IList list = t.IsArray ? Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < items.Count; i++)
			{
				if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
			}
			return list;
		}

		static Object Resolve(string path, Type t)
		{
			if (string.IsNullOrEmpty(path)) return null;
			Object o = Resources.Load(path);
			if (o == null && typeof(ScriptableObject).IsAssignableFrom(t)) o = Resources.LoadAsset(t, path);
			if (o is GameObject go && typeof(Component).IsAssignableFrom(t)) o = Array.Find(go.GetComponents<Component>(), t.IsInstanceOfType);
			return t.IsInstanceOfType(o) ? o : null;
		}
	}
}
