/// <summary>
/// Named item that also provides a description.
/// </summary>
public interface IHaveCommonInfo : IHaveName
{
  string Description { get; }
}
