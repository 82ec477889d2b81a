/*
 * Stores each key's data in the iOS keychain through the FSG Keychain wrapper. Save, load and
 * remove all use one fixed group name.
 */
using FSG.iOSKeychain;

public class IosRegistryType : RegistryTypeBase {
  public override void Save(string key, string data) {
    Keychain.SetValue(key, data, "Saves");
  }

  public override string Load(string key) {
    return Keychain.GetValue(key, "Saves");
  }

  public override void Remove(string key) {
    Keychain.DeleteValue(key, "Saves");
  }
}
