// Stand-in for XNA 3.1 gamer services (Xbox LIVE, not rebuilt): nobody is signed in, the game
// is in trial mode unless a test sets Guide.SimulateTrialMode to false, the Guide is never shown,
// and the storage-device selector finishes at once with a connected device.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        static bool simulateTrialMode = true;

        /// <summary>XNA's testing switch for trial mode; true here so that the game is unpaid.</summary>
        public static bool SimulateTrialMode { get { return simulateTrialMode; } set { simulateTrialMode = value; } }
        public static bool IsTrialMode { get { return simulateTrialMode; } }
        public static bool IsVisible { get { return false; } }

        public static void ShowMarketplace(PlayerIndex player) { }

        public static void ShowSignIn(int paneCount, bool onlineOnly) { }

        /// <summary>Completes at once: the callback runs before this returns.</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            IAsyncResult result = new CompletedResult(state);
            if (callback != null) callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        class CompletedResult : IAsyncResult
        {
            object state;

            public CompletedResult(object state)
            {
                this.state = state;
            }

            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public abstract class Gamer
    {
        static SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        /// <summary>Nobody is signed in: every slot is null.</summary>
        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }
    }

    public sealed class SignedInGamerCollection
    {
        internal SignedInGamerCollection() { }

        public SignedInGamer this[PlayerIndex index] { get { return null; } }
    }

    public sealed class SignedInGamer : Gamer
    {
        SignedInGamer() { }

        public GamerPrivileges Privileges { get { return null; } }
    }

    public sealed class GamerPrivileges
    {
        GamerPrivileges() { }

        public bool AllowPurchaseContent { get { return false; } }
    }

    /// <summary>Does nothing: there is no Xbox LIVE here.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
