/*
 * Part of a plain stand-in for the Unity engine (stubs/UnityEngine), written for this project; not
 * Unity's code. Instantiate: clones a whole object tree and copies what Unity serializes (public
 * and [SerializeField] fields of primitive, enum, string, Unity struct, Object reference,
 * [Serializable] class, 1-D array and List<T> of those); references inside the tree point to the
 * clones. Awake runs once every component is copied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object instantiate(Object original)
		{
			if (original is GameObject) return cloneTree((GameObject)original);
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject clone = cloneTree(c.gameObject);
				return clone.components[c.gameObject.components.IndexOf(c)];
			}
			Object copy = (Object)createLike(original.GetType());
			copyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject cloneTree(GameObject source)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = Host.loading;
			Host.loading = true;
			GameObject root = cloneObject(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) copyFields(pair.Key, pair.Value, map, 0);
			Host.loading = wasLoading;
			if (!wasLoading) Host.awake(root);
			return root;
		}

		static GameObject cloneObject(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			if (parent != null)
			{
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.addComponentQuietly(c.GetType());
			foreach (Transform child in source.transform.children.ToArray())
				if (!child.destroyed) cloneObject(child.gameObject, go.transform, map);
			return go;
		}

		static object createLike(Type type)
		{
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
		}

		static IEnumerable<FieldInfo> serializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized && serializable(f.FieldType))
						yield return f;
		}

		static bool isSerializableClass(Type t)
		{
			return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsArray && !t.IsGenericType && t != typeof(string);
		}

		static bool serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && element(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return element(t.GetGenericArguments()[0]);
			return element(t);
		}

		static bool element(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && (t.Namespace == "UnityEngine" || t.IsSerializable)) || isSerializableClass(t);
		}

		static void copyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in serializedFields(from.GetType()))
				f.SetValue(to, copyValue(f.GetValue(from), f.FieldType, map, depth));
		}

		static object copyValue(object value, Type type, Dictionary<object, object> map, int depth)
		{
			// A null stays null here, even in a [Serializable] class field, which Unity's
			// serializer fills with a new default instance when it copies the object.
			if (value == null) return null;
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(copyValue(source.GetValue(i), type.GetElementType(), map, depth), i);
				return copy;
			}
			if (value is IList && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(copyValue(item, type.GetGenericArguments()[0], map, depth));
				return copy;
			}
			if (isSerializableClass(value.GetType()))
			{
				if (depth > 7) return null;
				object copy = createLike(value.GetType());
				copyFields(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
