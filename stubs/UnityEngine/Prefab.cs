// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: views (prefab JSON) and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Prefab
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// ---- views ----

		internal static GameObject Parse(string json, string name)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				var comps = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = Build(doc.RootElement, null, name, comps);
				foreach (var p in comps)
				{
					var set = new HashSet<string>();
					if (p.Value.ValueKind == JsonValueKind.Object)
						foreach (JsonProperty f in p.Value.EnumerateObject())
							if (SetMember(p.Key, f.Name, f.Value, root.transform)) set.Add(f.Name);
					if (!(p.Key is Transform)) Fill(p.Key, set, 0);
				}
				return root;
			}
		}

		static GameObject Build(JsonElement e, Transform parent, string name, List<KeyValuePair<Component, JsonElement>> comps)
		{
			if (parent != null && e.TryGetProperty("name", out JsonElement n)) name = n.GetString();
			var go = new GameObject(name, true);
			if (parent != null) go.transform.SetParent(parent, false);
			if (e.TryGetProperty("active", out JsonElement a)) go.activeSelfValue = a.GetBoolean();
			if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
			if (e.TryGetProperty("layer", out JsonElement l))
				go.layer = l.ValueKind == JsonValueKind.Number ? l.GetInt32() : LayerMask.NameToLayer(l.GetString());
			if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
			if (e.TryGetProperty("euler", out JsonElement r)) go.transform.localEulerAngles = (Vector3)Convert(r, typeof(Vector3), null);
			if (e.TryGetProperty("scale", out JsonElement s)) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3), null);
			if (e.TryGetProperty("components", out JsonElement cs))
				foreach (JsonProperty c in cs.EnumerateObject())
				{
					Type t = FindType(c.Name);
					if (t == null) { Debug.LogError("view " + name + ": no component type " + c.Name); continue; }
					comps.Add(new KeyValuePair<Component, JsonElement>(go.GetComponent(t) ?? go.AddComponent(t), c.Value));
				}
			if (e.TryGetProperty("children", out JsonElement ch))
				foreach (JsonElement c in ch.EnumerateArray()) Build(c, go.transform, "GameObject", comps);
			return go;
		}

		static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			for (int pass = 0; pass < 2 && t == null; pass++)
			{
				if (pass == 1)
					foreach (string asm in new[] { "Game", "Plugins" })
						try { AppDomain.CurrentDomain.Load(asm); } catch (Exception) { }
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					string an = asm.GetName().Name;
					if (an != "Game" && an != "Plugins" && an != "UnityEngine") continue;
					foreach (Type x in asm.GetTypes())
						if ((x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
					if (t != null) break;
				}
			}
			if (t != null) types[name] = t;
			return t;
		}

		static bool SetMember(object target, string key, JsonElement v, Transform root)
		{
			for (Type b = target.GetType(); b != null; b = b.BaseType)
			{
				FieldInfo f = b.GetField(key, Fields);
				if (f != null) { f.SetValue(target, Convert(v, f.FieldType, root)); return true; }
				PropertyInfo p = b.GetProperty(key, Fields);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType, root)); return true; }
			}
			Debug.LogWarning("view: " + target.GetType().Name + " has no member " + key);
			return false;
		}

		static float[] Floats(JsonElement v)
		{
			var list = new List<float>();
			foreach (JsonElement x in v.EnumerateArray()) list.Add(x.GetSingle());
			while (list.Count < 4) list.Add(list.Count == 3 ? 1f : 0f);
			return list.ToArray();
		}

		static object Convert(JsonElement v, Type t, Transform root)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive)
				return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString()) : v.GetDouble(), t);
			if (t == typeof(Vector2)) { float[] f = Floats(v); return new Vector2(f[0], f[1]); }
			if (t == typeof(Vector3)) { float[] f = Floats(v); return new Vector3(f[0], f[1], f[2]); }
			if (t == typeof(Vector4)) { float[] f = Floats(v); return new Vector4(f[0], f[1], f[2], f[3]); }
			if (t == typeof(Color)) { float[] f = Floats(v); return new Color(f[0], f[1], f[2], f[3]); }
			if (t == typeof(Quaternion)) { float[] f = Floats(v); return Quaternion.Euler(f[0], f[1], f[2]); }
			if (t == typeof(Rect)) { float[] f = Floats(v); return new Rect(f[0], f[1], f[2], f[3]); }
			if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, root);
			if (t.IsArray || IsList(t))
			{
				Type elem = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = new List<object>();
				foreach (JsonElement x in v.EnumerateArray()) items.Add(Convert(x, elem, root));
				return MakeCollection(t, elem, items);
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				object o = New(t);
				foreach (JsonProperty f in v.EnumerateObject()) SetMember(o, f.Name, f.Value, root);
				return o;
			}
			Debug.LogWarning("view: cannot read " + v.GetRawText() + " as " + t.Name);
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		// A string for a GameObject/Component field is a node path in the view ("" = its root); for an asset, a Resources path.
		static Object Reference(string path, Type t, Transform root)
		{
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return Resources.Load(path);
			Transform node = path == "" ? root : root.Find(path);
			if (node == null) { Debug.LogError("view " + root.name + ": no node " + path); return null; }
			if (t == typeof(GameObject)) return node.gameObject;
			return node.GetComponent(t) ?? (t.IsAbstract ? null : node.gameObject.AddComponent(t));
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static object MakeCollection(Type t, Type elem, List<object> items)
		{
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(elem, items.Count);
				for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
				return a;
			}
			var list = (IList)Activator.CreateInstance(t);
			foreach (object x in items) list.Add(x);
			return list;
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
				&& !t.IsGenericType;
		}

		static IEnumerable<FieldInfo> GameFields(Type t)
		{
			for (Type b = t; b != null && b.Assembly != typeof(Object).Assembly; b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(Fields))
					if (IsSerialized(f)) yield return f;
		}

		// Stands in for the editor's wiring: unset references get a new child named after the field.
		static void Fill(Component c, HashSet<string> set, int depth)
		{
			foreach (FieldInfo f in GameFields(c.GetType()))
			{
				if (set.Contains(f.Name) || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
				{
					if (t.IsAbstract) continue;
					var child = new GameObject(f.Name, true);
					child.transform.SetParent(c.transform, false);
					if (t == typeof(GameObject)) f.SetValue(c, child);
					else if (t == typeof(Transform)) f.SetValue(c, child.transform);
					else
					{
						Component added = child.AddComponent(t);
						f.SetValue(c, added);
						if (depth < 2) Fill(added, new HashSet<string>(), depth + 1);
					}
				}
				else if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t) || !typeof(Object).IsAssignableFrom(t)) f.SetValue(c, New(t));
			}
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Objects that are neither GameObjects nor components get a memberwise copy, so
				// reference-type fields such as lists are shared with the original and the
				// instance ID is copied too, whereas Unity's Instantiate copies serialized data
				// and gives the clone its own ID.
				Object o = original.ShallowCopy();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(src, null, map, pairs);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			copy.transform.localScale = src.transform.lossyScale;
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			MakeLive(copy);
			if (copy.activeSelf) Host.Activate(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
			go.activeSelfValue = src.activeSelfValue;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform t in src.transform.children)
				if (!t.gameObject.destroyed) CloneTree(t.gameObject, go.transform, map, pairs);
			return go;
		}

		static void MakeLive(GameObject go)
		{
			go.isTemplate = false;
			Host.Register(go);
			foreach (Transform t in go.transform.children) MakeLive(t.gameObject);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledValue = sb.enabledValue;
			for (Type b = src.GetType(); b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component); b = b.BaseType)
			{
				bool engine = b.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in b.GetFields(Fields))
					if (engine ? !f.IsStatic && !f.IsLiteral : IsSerialized(f))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				case string _: return v;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return na;
			}
			Type t = v.GetType();
			if (t.IsValueType) return v;
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) list.Add(CopyValue(x, map, depth));
				return list;
			}
			// Past depth 6 a nested serializable object is shared with the original instead of
			// copied, whereas Unity's clone copies nested serializable classes down to its own
			// serialization depth limit.
			if (depth > 6 || !Serializable(t)) return v;
			object n = New(t);
			foreach (FieldInfo f in GameFields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
			return n;
		}
	}
}
