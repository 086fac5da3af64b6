/// <summary>
/// Special mech jumping interface
/// </summary>
public interface IJumping
{
  /// <summary>
  /// CanJump is read-only, so callers test it before calling Jump.
  /// </summary>
  bool CanJump { get; }

  void Jump();
}
