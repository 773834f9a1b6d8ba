// Stand-in for Firebase Remote Config: the server is a KEY=value file named by env FIREBASE_REMOTE_CONFIG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        // Fetches end on worker threads, so every read and write goes through this lock.
        static readonly object gate = new object();
        static Dictionary<string, string> defaults = new Dictionary<string, string>();
        static Dictionary<string, string> active = new Dictionary<string, string>();
        static Dictionary<string, string> fetched;        // fetched, not yet activated
        static DateTime lastSuccess;
        static bool hasSucceeded;
        static LastFetchStatus status = LastFetchStatus.Pending;
        static FetchFailureReason failureReason;

        public static ConfigInfo Info
        {
            get
            {
                lock (gate)
                    return new ConfigInfo { LastFetchStatus = status, LastFetchFailureReason = failureReason, FetchTime = lastSuccess };
            }
        }

        public static void SetDefaults(IDictionary<string, object> values)
        {
            lock (gate)
            {
                foreach (KeyValuePair<string, object> kv in values)
                    defaults[kv.Key] = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
            }
        }

        // The active value of the key, else its default, else an empty value.
        public static ConfigValue GetValue(string key)
        {
            lock (gate)
            {
                string s;
                if (active.TryGetValue(key, out s) || defaults.TryGetValue(key, out s)) return new ConfigValue(s);
                return new ConfigValue("");
            }
        }

        // Within cacheExpiration of the last successful fetch the values already had are kept and
        // the file is not read again.
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            lock (gate)
            {
                DateTime now = DateTime.Now;
                if (hasSucceeded && now - lastSuccess < cacheExpiration)
                {
                    status = LastFetchStatus.Success;
                    return Task.CompletedTask;
                }
                string path = Environment.GetEnvironmentVariable("FIREBASE_REMOTE_CONFIG");
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    status = LastFetchStatus.Failure;
                    failureReason = FetchFailureReason.Error;
                    return Task.FromException(new IOException("remote config file not found: " +
                        (string.IsNullOrEmpty(path) ? "FIREBASE_REMOTE_CONFIG is not set" : path)));
                }
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    int eq = line.IndexOf('=');
                    if (line.Length == 0 || line.StartsWith("#") || eq <= 0) continue;
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
                fetched = values;
                lastSuccess = now;
                hasSucceeded = true;
                status = LastFetchStatus.Success;
                return Task.CompletedTask;
            }
        }

        // Makes the fetched values the active ones; false where nothing new was fetched.
        public static bool ActivateFetched()
        {
            lock (gate)
            {
                if (fetched == null) return false;
                active = fetched;
                fetched = null;
                return true;
            }
        }
    }
}
