// Stand-in for Unity's JsonUtility (UnityEngine): hands on to Newtonsoft.Json, writing and reading what Unity's
// serializer would: public fields and [SerializeField] private fields (not properties, not static/readonly/
// [NonSerialized]) whose type Unity can serialize (primitives, strings, enums, engine value types, arrays and
// lists, [Serializable] classes and structs). References to engine objects are left out.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
  public static class JsonUtility
  {
    private sealed class UnityFieldsResolver : DefaultContractResolver
    {
      private static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;

      protected override List<MemberInfo> GetSerializableMembers(Type objectType)
      {
        if (objectType.Assembly == s_EngineAssembly)
        {
          return base.GetSerializableMembers(objectType);
        }
        List<MemberInfo> members = new List<MemberInfo>();
        List<Type> chain = new List<Type>();
        for (Type t = objectType; t != null && t != typeof(object) && t.Assembly != s_EngineAssembly; t = t.BaseType)
        {
          chain.Insert(0, t);
        }
        HashSet<string> names = new HashSet<string>();
        foreach (Type t in chain)
        {
          foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          {
            if (Object.IsSerializedField(field) && IsSerializableType(field.FieldType) && names.Add(field.Name))
            {
              members.Add(field);
            }
          }
        }
        return members;
      }

      protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
      {
        JsonProperty property = base.CreateProperty(member, memberSerialization);
        if (member is FieldInfo && member.DeclaringType.Assembly != s_EngineAssembly)
        {
          property.Readable = true;
          property.Writable = true;
        }
        if (property.PropertyType == typeof(string))
        {
          // Only string fields get this; a null array, list or [Serializable] class field is
          // written as null in this stub, while Unity writes an empty array or an object holding
          // default values.
          property.ValueProvider = new EmptyForNullString(property.ValueProvider);
        }
        return property;
      }

      private static bool IsSerializableType(Type type)
      {
        if (type.IsPrimitive || type.IsEnum || type == typeof(string))
        {
          return true;
        }
        if (typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract && !type.IsArray)
        {
          return false;
        }
        if (type.IsArray)
        {
          // Nested containers such as int[][] or List<List<int>> pass this check in this stub,
          // while Unity's serializer skips such fields.
          return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
          return IsSerializableType(type.GetGenericArguments()[0]);
        }
        if (type.Assembly == s_EngineAssembly)
        {
          return type.IsValueType;
        }
        return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericTypeDefinition && !typeof(System.Collections.IDictionary).IsAssignableFrom(type);
      }
    }

    // Unity writes a string field that holds null as an empty string.
    private sealed class EmptyForNullString : IValueProvider
    {
      private readonly IValueProvider m_Inner;

      public EmptyForNullString(IValueProvider inner)
      {
        m_Inner = inner;
      }

      public object GetValue(object target)
      {
        return m_Inner.GetValue(target) ?? string.Empty;
      }

      public void SetValue(object target, object value)
      {
        m_Inner.SetValue(target, value);
      }
    }

    private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
    {
      ContractResolver = new UnityFieldsResolver(),
      ObjectCreationHandling = ObjectCreationHandling.Replace,
      ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
      MissingMemberHandling = MissingMemberHandling.Ignore
    };

    public static string ToJson(object obj)
    {
      return ToJson(obj, false);
    }

    public static string ToJson(object obj, bool prettyPrint)
    {
      if (obj == null)
      {
        return string.Empty;
      }
      return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
    }

    public static T FromJson<T>(string json)
    {
      return (T)FromJson(json, typeof(T));
    }

    public static object FromJson(string json, Type type)
    {
      if (string.IsNullOrEmpty(json))
      {
        return null;
      }
      if (typeof(Object).IsAssignableFrom(type))
      {
        throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
      }
      return JsonConvert.DeserializeObject(json, type, s_Settings);
    }

    public static void FromJsonOverwrite(string json, object objectToOverwrite)
    {
      if (string.IsNullOrEmpty(json))
      {
        return;
      }
      JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings);
    }
  }
}
