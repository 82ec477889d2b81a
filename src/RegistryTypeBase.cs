/*
 * Abstract key-to-string store that each platform backend implements with save, load and remove.
 */
using System;

public abstract class RegistryTypeBase {
  public abstract void Save(String key, String data);

  public abstract String Load(String key);

  public abstract void Remove(String key);
}
