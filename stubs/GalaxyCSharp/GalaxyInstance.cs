// Stand-in for the GOG Galaxy SDK (GalaxyCSharp), not that library: a sign-in and achievement
// service that records the achievements set and logs each one the first time, as the overlay shows it.
using System;
using System.Collections.Generic;

namespace GalaxyCSharp
{
    public static class GalaxyInstance
    {
        public class Error : Exception
        {
            public Error(string message) : base(message) { }
        }

        private static bool _initialized;
        private static readonly IUser _user = new IUser();
        private static readonly IStats _stats = new IStats();

        public static void Init(InitParams initParams)
        {
            if (initParams == null) throw new Error("InitParams missing");
            _initialized = true;
        }

        public static void Shutdown()
        {
            _initialized = false;
            _user._signedIn = false;
        }

        internal static void ResetState() { Shutdown(); _stats._unlocked.Clear(); }

        public static IUser User() => _initialized ? _user : throw new Error("Galaxy Peer not initialized");

        public static IStats Stats() => _initialized ? _stats : throw new Error("Galaxy Peer not initialized");

        internal static void RequireSignIn()
        {
            if (!_initialized || !_user._signedIn) throw new Error("User not signed in");
        }
    }

    public class InitParams
    {
        public readonly string clientID;
        public readonly string clientSecret;

        public InitParams(string clientID, string clientSecret)
        {
            this.clientID = clientID;
            this.clientSecret = clientSecret;
        }
    }

    public class IUser
    {
        internal bool _signedIn;

        /// <summary>
        /// Sign-in completes at once with no listener callback. In the Galaxy SDK, sign-in
        /// completes asynchronously.
        /// </summary>
        public void SignInGalaxy() => _signedIn = true;
    }

    public class IStats
    {
        internal readonly Dictionary<string, uint> _unlocked = new Dictionary<string, uint>();

        public void SetAchievement(string name)
        {
            GalaxyInstance.RequireSignIn();
            if (string.IsNullOrEmpty(name)) throw new GalaxyInstance.Error("Achievement name empty");
            if (_unlocked.ContainsKey(name)) return;
            _unlocked[name] = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            UnityEngine.Debug.Log("achievement unlocked: " + name);
        }

        public void GetAchievement(string name, ref bool unlocked, ref uint unlockTime)
        {
            GalaxyInstance.RequireSignIn();
            unlocked = _unlocked.TryGetValue(name, out unlockTime);
        }

        /// <summary>
        /// This only checks sign-in and uploads nothing. The SDK sends the stats and achievements
        /// to the server.
        /// </summary>
        public void StoreStatsAndAchievements() => GalaxyInstance.RequireSignIn();

        public void ResetStatsAndAchievements()
        {
            GalaxyInstance.RequireSignIn();
            _unlocked.Clear();
        }
    }
}
