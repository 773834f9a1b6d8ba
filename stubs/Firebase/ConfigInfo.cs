// Stand-in for Firebase Remote Config's fetch report, with its status and failure enums.
using System;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success, Failure, Pending
    }

    public enum FetchFailureReason
    {
        Invalid, Throttled, Error
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; }
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }          // of the last successful fetch
        public DateTime ThrottledEndTime { get; internal set; }
    }
}
