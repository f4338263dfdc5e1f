// Stand-in for the Play Games sign-in service, which is not here: after Activate the platform's
// local user never signs in, so Authenticate answers false.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly ILocalUser user = new BasicApi.PlayGamesUser();

        public ILocalUser localUser { get { return user; } }

        public static void Activate()
        {
            Social.Active = new PlayGamesPlatform();
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesUser : ILocalUser
    {
        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }
    }
}
