/// <summary>
/// Anything that exposes a read-only name.
/// </summary>
public interface IHaveName
{
  string Name { get; }
}
