/// <summary>
/// Authentication kinds stored as a byte, with None set to 255, apart from 0–2.
/// </summary>
public enum CustomAuthenticationType : byte
{
  Custom = 0,
  Steam = 1,
  Facebook = 2,
  None = 255,
}
