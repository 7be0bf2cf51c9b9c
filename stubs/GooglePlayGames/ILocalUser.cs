// Stand-in for Unity's social API (UnityEngine.SocialPlatforms): only the local user's
// sign-in state, which the Play Games stand-in answers through PlayGamesPlatform.localUser.

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}
