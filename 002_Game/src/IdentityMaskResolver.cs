/// <summary>
/// Maps an identity name to an IdentityMask. "Facebook" and the platform social identity type get
/// their friend masks; any other name gives Unknown.
/// </summary>
public static class IdentityMaskResolver
{
    public static IdentityMask Resolve(string Identity)
    {
        var identityMask = IdentityMask.Unknown;
        if (Identity == "Facebook")
        {
            identityMask = IdentityMask.FacebookFriend;
        }
        else if (Identity == SocialFriendsProvider.SocialIdentityType)
        {
            identityMask = IdentityMask.PlatformSocialFriend;
        }
        return identityMask;
    }
}
