// Stands in for the Unity engine: scene and prefab placeholders (a JSON tree of objects and component fields) and serialized .asset files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Builds GameObjects from JSON placeholders. Load raises EngineCore.suspend and creates every
	/// node with its components first. Only once the whole tree exists does it fill serialized
	/// fields, so references can point anywhere in it. Blank then gives fields that are still empty
	/// an empty string, an empty collection, a new child object or a new serializable instance. A
	/// reference is resolved by path from the loaded roots, then from the referring component, then
	/// by global name. Art becomes a blank asset named after its path. LoadScene wakes each root.
	/// LoadPrefab marks the hierarchy as an asset and drops its root from the roots list.
	/// </summary>
	internal static class Placeholder
	{
		sealed class FieldResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				List<JsonProperty> list = new List<JsonProperty>();
				foreach (FieldInfo f in EngineCore.SerializedFields(type))
				{
					if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
					JsonProperty p = CreateProperty(f, memberSerialization);
					p.Readable = p.Writable = true;
					list.Add(p);
				}
				return list;
			}
		}

		static readonly JsonSerializer s_serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		});

		internal static Object LoadScriptable(string json, string name)
		{
			JObject o = JObject.Parse(json);
			Type type = EngineCore.FindType((string)o["m_Script"] ?? "");
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
			{
				Debug.LogWarning("The asset " + name + " names no known ScriptableObject class.");
				return null;
			}
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			o.Remove("m_Script");
			using (JsonReader r = o.CreateReader()) s_serializer.Populate(r, so);
			so.name = name;
			return so;
		}

		internal static GameObject LoadPrefab(string json, string name)
		{
			GameObject root = Load(JToken.Parse(json))[0];
			foreach (GameObject g in EngineCore.Hierarchy(root, true)) g.m_isAsset = true;
			EngineCore.roots.Remove(root);
			return root;
		}

		internal static void LoadScene(string json)
		{
			foreach (GameObject root in Load(JToken.Parse(json))) EngineCore.WakeTree(root);
		}

		static List<GameObject> Load(JToken token)
		{
			List<GameObject> roots = new List<GameObject>();
			List<KeyValuePair<Component, JObject>> fills = new List<KeyValuePair<Component, JObject>>();
			EngineCore.suspend++;
			try
			{
				foreach (JToken t in token is JArray a ? (IEnumerable<JToken>)a : new[] { token })
					roots.Add(Build((JObject)t, null, fills));
				foreach (KeyValuePair<Component, JObject> f in fills) Fill(f.Key, f.Value, roots);
				foreach (KeyValuePair<Component, JObject> f in fills) Blank(f.Key, new List<Type> { f.Key.GetType() });
			}
			finally { EngineCore.suspend--; }
			return roots;
		}

		static GameObject Build(JObject node, Transform parent, List<KeyValuePair<Component, JObject>> fills)
		{
			GameObject go = new GameObject((string)node["name"] ?? "GameObject");
			if (parent != null) go.transform.SetParent(parent, false);
			if (node["active"] != null && !(bool)node["active"]) go.m_activeSelf = false;
			if (node["components"] is JObject comps)
				foreach (JProperty p in comps.Properties())
				{
					if (p.Name == "Transform")
					{
						JObject tr = (JObject)p.Value;
						if (tr["localPosition"] != null) go.transform.localPosition = tr["localPosition"].ToObject<Vector3>();
						if (tr["localScale"] != null) go.transform.localScale = tr["localScale"].ToObject<Vector3>();
						continue;
					}
					Type type = EngineCore.FindType(p.Name);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
					{
						Debug.LogWarning("Placeholder " + go.name + ": no component class " + p.Name);
						continue;
					}
					Component c = go.GetComponent(type) ?? go.AddComponent(type);
					fills.Add(new KeyValuePair<Component, JObject>(c, p.Value as JObject ?? new JObject()));
				}
			if (node["children"] is JArray children)
				foreach (JToken child in children) Build((JObject)child, go.transform, fills);
			return go;
		}

		static void Fill(Component c, JObject values, List<GameObject> roots)
		{
			foreach (JProperty p in values.Properties())
			{
				FieldInfo f = null;
				foreach (FieldInfo x in EngineCore.SerializedFields(c.GetType())) if (x.Name == p.Name) { f = x; break; }
				if (f == null)
				{
					PropertyInfo prop = c.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
					if (prop != null && prop.CanWrite && !typeof(Object).IsAssignableFrom(prop.PropertyType))
						prop.SetValue(c, p.Value.ToObject(prop.PropertyType, s_serializer));
					else Debug.LogWarning("Placeholder " + c.name + ": " + c.GetType().Name + " has no serialized field " + p.Name);
					continue;
				}
				Type ft = f.FieldType;
				Type et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
				if (typeof(Object).IsAssignableFrom(ft))
					f.SetValue(c, Resolve(p.Value, ft, c, roots));
				else if (et != null && typeof(Object).IsAssignableFrom(et))
				{
					IList list = ft.IsArray ? Array.CreateInstance(et, ((JArray)p.Value).Count) : (IList)Activator.CreateInstance(ft);
					int i = 0;
					foreach (JToken t in (JArray)p.Value)
					{
						object v = Resolve(t, et, c, roots);
						if (ft.IsArray) list[i++] = v; else list.Add(v);
					}
					f.SetValue(c, list);
				}
				else f.SetValue(c, p.Value.ToObject(ft, s_serializer));
			}
		}

		static object Resolve(JToken value, Type type, Component from, List<GameObject> roots)
		{
			if (value.Type != JTokenType.String) return null;
			string path = (string)value;
			// art (textures, materials, clips) is missing here: a blank asset of that name
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
			{
				Object art = type == typeof(Material) ? new Material((Shader)null) : typeof(Texture).IsAssignableFrom(type) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
				art.name = path;
				return art;
			}
			Transform t = null;
			foreach (GameObject r in roots)
			{
				if (path == r.name) t = r.transform;
				else if (path.StartsWith(r.name + "/")) t = r.transform.Find(path.Substring(r.name.Length + 1));
				if (t != null) break;
			}
			if (t == null) t = from.transform.Find(path);
			if (t == null) t = EngineCore.FindByName(path)?.transform;
			if (t == null)
			{
				Debug.LogWarning("Placeholder " + from.name + ": no object at " + path);
				return null;
			}
			if (type == typeof(GameObject)) return t.gameObject;
			return t.gameObject.GetComponent(type);
		}

		static void Blank(Component c, List<Type> chain)
		{
			foreach (FieldInfo f in EngineCore.SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(c);
				if (v is Object uo ? (bool)uo : v != null) continue;
				if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !chain.Contains(ft)
					&& ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour))
				{
					GameObject child = new GameObject(f.Name);
					child.transform.SetParent(c.transform, false);
					if (ft == typeof(GameObject)) f.SetValue(c, child);
					else if (ft == typeof(Transform)) f.SetValue(c, child.transform);
					else
					{
						Component added = child.AddComponent(ft);
						f.SetValue(c, added);
						chain.Add(ft);
						Blank(added, chain);
						chain.Remove(ft);
					}
				}
				else if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(ft));
			}
		}
	}
}
