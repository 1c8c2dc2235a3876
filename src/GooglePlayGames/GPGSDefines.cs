/*
 * Declares shared Google Play Games types: a progress-reporting delegate, response and UI status
 * codes, a saved-state listener, a cache-or-network choice, and an events client with its event
 * records. These are declarations only, with no behaviour. In ResponseStatus and UIStatus the
 * success values are positive and every failure is negative.
 */
#pragma warning disable 1591 // this file is meant to mirror GooglePlayGames.BasicApi, which isn't fully documented either

namespace GooglePlayGames {
    /// <summary>
    /// The callback receives a single bool once the report for the id completes.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress,
        System.Action<bool> callback);
}

namespace GooglePlayGames.BasicApi
{
    using System;

    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5
    }

    public delegate void
        InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);

    /// <summary>
    /// State callbacks are keyed by an int slot.
    /// </summary>
    public interface OnStateLoadedListener
    {
        void OnStateLoaded(bool success, int slot, byte[] data);

        /// <summary>
        /// Receives both the local and the server bytes for a slot, and returns the byte array to
        /// use.
        /// </summary>
        byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);

        void OnStateSaved(bool success, int slot);
    }

    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }

    public enum UIStatus
    {
        Valid = 1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5,
        UserClosedUI = -6,
        UiBusy = -12
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source,
            System.Action<ResponseStatus, System.Collections.Generic.List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId,
            System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The step count is unsigned, so a decrement cannot be expressed.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }

    public interface IEvent
    {
        string Id { get; }

        string Name { get; }

        string Description { get; }

        string ImageUrl { get; }

        /// <summary>
        /// Unsigned 64-bit, so the count is never negative.
        /// </summary>
        ulong CurrentCount { get; }

        EventVisibility Visibility { get; }
    }

    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }
}
#pragma warning restore 1591
