/// <summary>
/// A component whose data is saved and loaded with its game element (see InstanceCreatorData).
/// </summary>
public interface IDataLoader
{
}
