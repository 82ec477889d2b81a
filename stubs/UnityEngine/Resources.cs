// Stand-in for Unity's Resources (UnityEngine): loads by path (no extension) from EngineLoop.ResourcesPath
// (src/Resources). "<path>.prefab.json" is a prefab (a GameObject tree, see PrefabFile), "<path>.asset.json" a
// ScriptableObject, any other file a TextAsset. Art that is not here (a Sprite, Texture2D, AudioClip, ... asked
// by type) is a blank placeholder of that type. A loaded asset is kept and given again on the next load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public static class Resources
  {
    internal const string PrefabSuffix = ".prefab.json";
    internal const string AssetSuffix = ".asset.json";

    private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

    internal static void ClearCache()
    {
      s_Cache.Clear();
    }

    // Nothing is held that is not in use: the operation only finishes.
    public static AsyncOperation UnloadUnusedAssets()
    {
      return new AsyncOperation(null);
    }

    public static Object Load(string path)
    {
      return Load(path, typeof(Object));
    }

    public static T Load<T>(string path) where T : Object
    {
      return (T)Load(path, typeof(T));
    }

    public static Object Load(string path, Type systemTypeInstance)
    {
      path = path.Replace('\\', '/').Trim('/');
      foreach (string file in FilesFor(path))
      {
        Object asset = LoadFile(file, systemTypeInstance);
        if (asset != null)
        {
          return asset;
        }
      }
      if (IsArtType(systemTypeInstance))
      {
        string key = "art:" + systemTypeInstance.FullName + ":" + path;
        Object placeholder;
        if (!s_Cache.TryGetValue(key, out placeholder))
        {
          placeholder = Object.CreateBlank(systemTypeInstance);
          placeholder.name = Path.GetFileName(path);
          s_Cache[key] = placeholder;
        }
        return placeholder;
      }
      return null;
    }

    public static T[] LoadAll<T>(string path) where T : Object
    {
      return LoadAll(path, typeof(T)).Cast<T>().ToArray();
    }

    public static Object[] LoadAll(string path)
    {
      return LoadAll(path, typeof(Object));
    }

    // Every asset of the type in the folder and its subfolders (or the one file of that path), by name.
    public static Object[] LoadAll(string path, Type systemTypeInstance)
    {
      path = path.Replace('\\', '/').Trim('/');
      List<string> files = new List<string>(FilesFor(path));
      string folder = Path.Combine(EngineLoop.ResourcesPath, path);
      if (Directory.Exists(folder))
      {
        files.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
      }
      List<Object> result = new List<Object>();
      foreach (string file in files.Distinct().OrderBy(f => f.Replace('\\', '/'), StringComparer.Ordinal))
      {
        if (Path.GetFileName(file).StartsWith("."))
        {
          continue;
        }
        Object asset = LoadFile(file, systemTypeInstance);
        if (asset != null)
        {
          result.Add(asset);
        }
      }
      return result.ToArray();
    }

    public static ResourceRequest LoadAsync<T>(string path) where T : Object
    {
      return new ResourceRequest(Load(path, typeof(T)));
    }

    // The files whose resource path (file path without extension) is this one.
    private static IEnumerable<string> FilesFor(string path)
    {
      string full = Path.Combine(EngineLoop.ResourcesPath, path);
      string directory = Path.GetDirectoryName(full);
      string name = Path.GetFileName(full);
      if (!Directory.Exists(directory) || name.Length == 0)
      {
        yield break;
      }
      List<string> found = new List<string>();
      foreach (string file in Directory.GetFiles(directory))
      {
        if (ResourceName(file) == name)
        {
          found.Add(file);
        }
      }
      found.Sort(StringComparer.Ordinal);
      foreach (string file in found)
      {
        yield return file;
      }
    }

    private static string ResourceName(string file)
    {
      string fileName = Path.GetFileName(file);
      if (fileName.EndsWith(PrefabSuffix, StringComparison.OrdinalIgnoreCase))
      {
        return fileName.Substring(0, fileName.Length - PrefabSuffix.Length);
      }
      if (fileName.EndsWith(AssetSuffix, StringComparison.OrdinalIgnoreCase))
      {
        return fileName.Substring(0, fileName.Length - AssetSuffix.Length);
      }
      return Path.GetFileNameWithoutExtension(fileName);
    }

    private static Object LoadFile(string file, Type type)
    {
      string fileName = Path.GetFileName(file);
      bool prefab = fileName.EndsWith(PrefabSuffix, StringComparison.OrdinalIgnoreCase);
      bool asset = fileName.EndsWith(AssetSuffix, StringComparison.OrdinalIgnoreCase);
      Object loaded;
      if (!s_Cache.TryGetValue(file, out loaded))
      {
        if (prefab)
        {
          if (!type.IsAssignableFrom(typeof(GameObject)) && !typeof(Component).IsAssignableFrom(type))
          {
            return null;
          }
          loaded = PrefabFile.LoadPrefab(file, ResourceName(file));
        }
        else if (asset)
        {
          loaded = PrefabFile.LoadScriptableObject(file, ResourceName(file));
        }
        else
        {
          if (!type.IsAssignableFrom(typeof(TextAsset)))
          {
            return null;
          }
          loaded = new TextAsset(ResourceName(file), File.ReadAllBytes(file));
        }
        s_Cache[file] = loaded;
      }
      if (type.IsInstanceOfType(loaded))
      {
        return loaded;
      }
      if (loaded is GameObject && typeof(Component).IsAssignableFrom(type))
      {
        return ((GameObject)loaded).GetComponent(type);
      }
      return null;
    }

    // Types of art that the project does not hold: a load of one gives a blank placeholder.
    private static bool IsArtType(Type type)
    {
      return type.Assembly == typeof(Object).Assembly && !type.IsAbstract && type != typeof(Object) && type != typeof(GameObject)
        && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type);
    }
  }
}
