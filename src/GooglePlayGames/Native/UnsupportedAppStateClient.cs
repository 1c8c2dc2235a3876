namespace GooglePlayGames.Native
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;

    /// <summary>
    /// App state API not supported client.
    /// </summary>
    internal class UnsupportedAppStateClient : AppStateClient
    {
        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message)
        {
            // Null is rejected here, so every exception thrown below carries this message.
            mMessage = Misc.CheckNotNull(message);
        }

        /// <summary>
        /// Loads the state from the cloud corresponding to the initialized slot.  Must be delivered to
        /// the registered OnStateLoadedListener.  The game must be signed in prior to calling this
        /// method.
        /// </summary>
        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            // Always throws; the listener is never invoked, so callers must not wait on it.
            throw new NotImplementedException(mMessage);
        }

        /// <summary>
        /// Updates the state in the cloud corresponding to the initialized slot.  The data must be small
        /// enough to fit within the maximum state document size (meaning it is recommended to compress
        /// the data).  The game must be signed in prior to calling this method.
        /// </summary>
        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            // Throws for any slot or data, including null data; nothing is stored.
            throw new NotImplementedException(mMessage);
        }
    }
}
