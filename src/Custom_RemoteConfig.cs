/*
 * Overrides gameplay tuning values with Firebase Remote Config. Start takes the tuning object from
 * XML_CONSTANTS and waits for Firebase's dependency check. On success, InitializeFirebase
 * registers every current local value as the remote default and starts a fetch. When the fetch
 * reports success, FetchComplete activates the fetched values and queues ApplyData on the main
 * thread. ApplyData reads each key back into the tuning object and tells XML_CONSTANTS to refresh.
 * Because the defaults are the local values, a key absent on the server leaves that value as it
 * was.
 */
using Firebase.RemoteConfig;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class Custom_RemoteConfig : MonoBehaviour
{
	#region PUBLIC
	public static Custom_RemoteConfig instance;
	/// <summary>
	/// Set in the Inspector; ApplyData checks it only for GLOBAL, which skips applying fetched
	/// values while the fetch itself still runs.
	/// </summary>
	public DISABLE_MODE _DISABLE_MODE;
	/// <summary>
	/// Set true once defaults are registered, just before the first fetch starts.
	/// </summary>
	protected bool isFirebaseInitialized = false;
	public static ON_CONFIG_LOADED on_Config_Loaded;
	public enum DISABLE_MODE
	{
		NONE, EDITOR, MOBILE, GLOBAL
	}
	public delegate void ON_CONFIG_LOADED();
	#endregion

	#region PRIVATE
	/// <summary>
	/// Tuning values taken from XML_CONSTANTS in Start; InitializeFirebase reads them as defaults
	/// and ApplyData overwrites them, so XML_CONSTANTS.instance must exist before this Start runs.
	/// </summary>
	XML_CONSTANTS.CONSTATNS VARIABLE;
	/// <summary>
	/// Holds UnavailableOther until the dependency check in Start reports its result.
	/// </summary>
	private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
	#endregion

	private void Awake()
	{
		instance = this;
	}
	#region INBUILT METHODS
	/// <summary>
	/// Protected and virtual, so a subclass can change the startup sequence. ContinueWith here uses
	/// the default task scheduler, so InitializeFirebase and FetchComplete can run on a worker
	/// thread; that is why ApplyData is queued through UnityMainThreadDispatcher instead of being
	/// called directly.
	/// </summary>
	protected virtual void Start()
	{
		VARIABLE = XML_CONSTANTS.instance.VARIABLE;
		Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
		{
			dependencyStatus = task.Result;
			if (dependencyStatus == Firebase.DependencyStatus.Available)
				InitializeFirebase();
			else
				Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
		});
	}
	/// <summary>
	/// Builds the defaults from the values VARIABLE holds right now and registers them before
	/// fetching. ApplyData later reads every key, so a key the server lacks resolves to its local
	/// value; for example, a server without COIN_BASE leaves COIN_BASE as loaded from
	/// XML_CONSTANTS.
	/// </summary>
	public void InitializeFirebase()
	{
		Dictionary<string, object> defaults = new Dictionary<string, object>();
		defaults.Add("LEVEL_BASE", VARIABLE.LEVEL_BASE);
		defaults.Add("LEVEL_MULTIPLIER", VARIABLE.LEVEL_MULTIPLIER);
		defaults.Add("LEVEL_POWER_FACTOR", VARIABLE.LEVEL_POWER_FACTOR);
		defaults.Add("FUEL_BASE", VARIABLE.FUEL_BASE);
		defaults.Add("FUEL_MULTIPLIER", VARIABLE.FUEL_MULTIPLIER);
		defaults.Add("FUEL_POWER_FACTOR", VARIABLE.FUEL_POWER_FACTOR);
		defaults.Add("FUEL_DECREASE_FACTOR", VARIABLE.FUEL_DECREASE_FACTOR);
		defaults.Add("SPEED_BASE", VARIABLE.SPEED_BASE);
		defaults.Add("SPEED_MULTIPLIER", VARIABLE.SPEED_MULTIPLIER);
		defaults.Add("SPEED_POWER_FACTOR", VARIABLE.SPEED_POWER_FACTOR);
		defaults.Add("SPEED_FLIP_SPEED", VARIABLE.SPEED_FLIP_SPEED);
		defaults.Add("SPEED_LIMIT_VELOCITY", VARIABLE.SPEED_LIMIT_VELOCITY);
		defaults.Add("PERFECT_CHECKTIME", VARIABLE.PERFECT_CHECKTIME);
		defaults.Add("COIN_BASE", VARIABLE.COIN_BASE);
		defaults.Add("COIN_MULTIPLIER", VARIABLE.COIN_MULTIPLIER);
		defaults.Add("COIN_POWER_FACTOR", VARIABLE.COIN_POWER_FACTOR);
		defaults.Add("GRAVITY_SCALE", VARIABLE.GRAVITY_SCALE);
		defaults.Add("LINEAR_DRAG", VARIABLE.LINEAR_DRAG);
		defaults.Add("ANGULAR_DRAG", VARIABLE.ANGULAR_DRAG);
		defaults.Add("ZERO_ANGULAR_TIME", VARIABLE.ZERO_ANGULAR_TIME);
		defaults.Add("FLIP_WINDOW_TIME", VARIABLE.FLIP_WINDOW_TIME);
		defaults.Add("CONTINUE_PERCENTAGE", VARIABLE.CONTINUE_PERCENTAGE);
		defaults.Add("CONTINUE_FREQUENCY", VARIABLE.CONTINUE_FREQUENCY);
		defaults.Add("IOS_RESOLUTION_FACTOR", VARIABLE.IOS_RESOLUTION_FACTOR);
		defaults.Add("ANDROID_RESOLUTION_FACTOR", VARIABLE.ANDROID_RESOLUTION_FACTOR);
		defaults.Add("TIMESTEP", VARIABLE.TIMESTEP);
		defaults.Add("TIMESCALE", VARIABLE.TIMESCALE);
		defaults.Add("FREQUENCY_TYPE", VARIABLE.FREQUENCY_TYPE);
		defaults.Add("FREQUENCY_NUMBER", VARIABLE.FREQUENCY_NUMBER);
		defaults.Add("FREQUENCY_DURATION", VARIABLE.FREQUENCY_DURATION);

		// Upgrades are addressed by position: index 0 is fuel, 1 is speed and 2 is coin, matching
		// the key prefixes. The upgrades collection therefore needs at least three entries, or
		// these lines throw.
		defaults.Add("UPGRADE_FUEL_STARTING_COST", VARIABLE.upgrades[0].STARTING_COST);
		defaults.Add("UPGRADE_FUEL_PRICE_MULTIPLIER", VARIABLE.upgrades[0].PRICE_MULTIPLIER);
		defaults.Add("UPGRADE_FUEL_PRICE_POWER_FACTOR", VARIABLE.upgrades[0].PRICE_POWER_FACTOR);
		defaults.Add("UPGRADE_SPEED_STARTING_COST", VARIABLE.upgrades[1].STARTING_COST);
		defaults.Add("UPGRADE_SPEED_PRICE_MULTIPLIER", VARIABLE.upgrades[1].PRICE_MULTIPLIER);
		defaults.Add("UPGRADE_SPEED_PRICE_POWER_FACTOR", VARIABLE.upgrades[1].PRICE_POWER_FACTOR);
		defaults.Add("UPGRADE_COIN_STARTING_COST", VARIABLE.upgrades[2].STARTING_COST);
		defaults.Add("UPGRADE_COIN_PRICE_MULTIPLIER", VARIABLE.upgrades[2].PRICE_MULTIPLIER);
		defaults.Add("UPGRADE_COIN_PRICE_POWER_FACTOR", VARIABLE.upgrades[2].PRICE_POWER_FACTOR);

		FirebaseRemoteConfig.SetDefaults(defaults);
		Debug.Log("RemoteConfig configured and ready!");
		isFirebaseInitialized = true;

		FetchDataAsync();
	}

	/// <summary>
	/// Runs on the main thread through the dispatcher after a successful fetch. Fractional keys are
	/// read as double and narrowed to float, and the three count-like keys are read as long and
	/// narrowed to int; for example, a server value 2.5 for SPEED_BASE becomes 2.5f.
	/// OnRemoteConfigUpdate stays last, so XML_CONSTANTS is notified only after every value is
	/// written.
	/// </summary>
	public void ApplyData()
	{
		// GLOBAL skips every assignment and the OnRemoteConfigUpdate call, so the local values
		// stay in force even though the fetch ran.
		if (_DISABLE_MODE == DISABLE_MODE.GLOBAL) return;
		VARIABLE.LEVEL_BASE = (float)FirebaseRemoteConfig.GetValue("LEVEL_BASE").DoubleValue;
		VARIABLE.LEVEL_MULTIPLIER = (float)FirebaseRemoteConfig.GetValue("LEVEL_MULTIPLIER").DoubleValue;
		VARIABLE.LEVEL_POWER_FACTOR = (float)FirebaseRemoteConfig.GetValue("LEVEL_POWER_FACTOR").DoubleValue;
		VARIABLE.FUEL_BASE = (float)FirebaseRemoteConfig.GetValue("FUEL_BASE").DoubleValue;
		VARIABLE.FUEL_MULTIPLIER = (float)FirebaseRemoteConfig.GetValue("FUEL_MULTIPLIER").DoubleValue;
		VARIABLE.FUEL_POWER_FACTOR = (float)FirebaseRemoteConfig.GetValue("FUEL_POWER_FACTOR").DoubleValue;
		VARIABLE.FUEL_DECREASE_FACTOR = (float)FirebaseRemoteConfig.GetValue("FUEL_DECREASE_FACTOR").DoubleValue;
		VARIABLE.SPEED_BASE = (float)FirebaseRemoteConfig.GetValue("SPEED_BASE").DoubleValue;
		VARIABLE.SPEED_MULTIPLIER = (float)FirebaseRemoteConfig.GetValue("SPEED_MULTIPLIER").DoubleValue;
		VARIABLE.SPEED_POWER_FACTOR = (float)FirebaseRemoteConfig.GetValue("SPEED_POWER_FACTOR").DoubleValue;
		VARIABLE.SPEED_FLIP_SPEED = (float)FirebaseRemoteConfig.GetValue("SPEED_FLIP_SPEED").DoubleValue;
		VARIABLE.SPEED_LIMIT_VELOCITY = (float)FirebaseRemoteConfig.GetValue("SPEED_LIMIT_VELOCITY").DoubleValue;
		VARIABLE.PERFECT_CHECKTIME = (float)FirebaseRemoteConfig.GetValue("PERFECT_CHECKTIME").DoubleValue;
		VARIABLE.COIN_BASE = (float)FirebaseRemoteConfig.GetValue("COIN_BASE").DoubleValue;
		VARIABLE.COIN_MULTIPLIER = (float)FirebaseRemoteConfig.GetValue("COIN_MULTIPLIER").DoubleValue;
		VARIABLE.COIN_POWER_FACTOR = (float)FirebaseRemoteConfig.GetValue("COIN_POWER_FACTOR").DoubleValue;
		VARIABLE.GRAVITY_SCALE = (float)FirebaseRemoteConfig.GetValue("GRAVITY_SCALE").DoubleValue;
		VARIABLE.LINEAR_DRAG = (float)FirebaseRemoteConfig.GetValue("LINEAR_DRAG").DoubleValue;
		VARIABLE.ANGULAR_DRAG = (float)FirebaseRemoteConfig.GetValue("ANGULAR_DRAG").DoubleValue;
		VARIABLE.ZERO_ANGULAR_TIME = (float)FirebaseRemoteConfig.GetValue("ZERO_ANGULAR_TIME").DoubleValue;
		VARIABLE.FLIP_WINDOW_TIME = (float)FirebaseRemoteConfig.GetValue("FLIP_WINDOW_TIME").DoubleValue;
		VARIABLE.CONTINUE_PERCENTAGE = (float)FirebaseRemoteConfig.GetValue("CONTINUE_PERCENTAGE").DoubleValue;
		VARIABLE.CONTINUE_FREQUENCY = (int)FirebaseRemoteConfig.GetValue("CONTINUE_FREQUENCY").LongValue;
		VARIABLE.IOS_RESOLUTION_FACTOR = (float)FirebaseRemoteConfig.GetValue("IOS_RESOLUTION_FACTOR").DoubleValue;
		VARIABLE.ANDROID_RESOLUTION_FACTOR = (float)FirebaseRemoteConfig.GetValue("ANDROID_RESOLUTION_FACTOR").DoubleValue;
		VARIABLE.TIMESTEP = (float)FirebaseRemoteConfig.GetValue("TIMESTEP").DoubleValue;
		VARIABLE.TIMESCALE = (float)FirebaseRemoteConfig.GetValue("TIMESCALE").DoubleValue;
		VARIABLE.FREQUENCY_TYPE = (int)FirebaseRemoteConfig.GetValue("FREQUENCY_TYPE").LongValue;
		VARIABLE.FREQUENCY_NUMBER = (int)FirebaseRemoteConfig.GetValue("FREQUENCY_NUMBER").LongValue;
		VARIABLE.FREQUENCY_DURATION = (float)FirebaseRemoteConfig.GetValue("FREQUENCY_DURATION").DoubleValue;

		VARIABLE.upgrades[0].STARTING_COST = (float)FirebaseRemoteConfig.GetValue("UPGRADE_FUEL_STARTING_COST").DoubleValue;
		VARIABLE.upgrades[0].PRICE_MULTIPLIER = (float)FirebaseRemoteConfig.GetValue("UPGRADE_FUEL_PRICE_MULTIPLIER").DoubleValue;
		VARIABLE.upgrades[0].PRICE_POWER_FACTOR = (float)FirebaseRemoteConfig.GetValue("UPGRADE_FUEL_PRICE_POWER_FACTOR").DoubleValue;
		VARIABLE.upgrades[1].STARTING_COST = (float)FirebaseRemoteConfig.GetValue("UPGRADE_SPEED_STARTING_COST").DoubleValue;
		VARIABLE.upgrades[1].PRICE_MULTIPLIER = (float)FirebaseRemoteConfig.GetValue("UPGRADE_SPEED_PRICE_MULTIPLIER").DoubleValue;
		VARIABLE.upgrades[1].PRICE_POWER_FACTOR = (float)FirebaseRemoteConfig.GetValue("UPGRADE_SPEED_PRICE_POWER_FACTOR").DoubleValue;
		VARIABLE.upgrades[2].STARTING_COST = (float)FirebaseRemoteConfig.GetValue("UPGRADE_COIN_STARTING_COST").DoubleValue;
		VARIABLE.upgrades[2].PRICE_MULTIPLIER = (float)FirebaseRemoteConfig.GetValue("UPGRADE_COIN_PRICE_MULTIPLIER").DoubleValue;
		VARIABLE.upgrades[2].PRICE_POWER_FACTOR = (float)FirebaseRemoteConfig.GetValue("UPGRADE_COIN_PRICE_POWER_FACTOR").DoubleValue;

		XML_CONSTANTS.instance.OnRemoteConfigUpdate();
	}
	#endregion

	#region PUBLIC METHODS
	/// <summary>
	/// Manual trigger for the same fetch path; within the ten-hour cache window, Firebase may
	/// answer from cached values rather than the server.
	/// </summary>
	public void Fetch_Btn_Click()
    {
		FetchDataAsync();
    }
	#endregion

	#region BUILT IN METHODS
	public Task FetchDataAsync()
	{
		Debug.Log("Fetching data...");
		// TimeSpan.FromHours(10) is the cache expiration: data fetched less than ten hours ago is
		// reused instead of contacting the server.
		Task fetchTask = FirebaseRemoteConfig.FetchAsync(TimeSpan.FromHours(10));
		// FetchComplete runs whatever the task outcome, including faults and cancellation, and the
		// returned task finishes after it.
		return fetchTask.ContinueWith(FetchComplete);
	}
	private void FetchComplete(Task fetchTask)
	{
		// IsCompleted is also true for canceled and faulted tasks, so it is tested last; the
		// success message appears only when neither of those applies.
		if (fetchTask.IsCanceled)
		{
			Debug.Log("Fetch canceled.");
		}
		else if (fetchTask.IsFaulted)
		{
			Debug.Log("Fetch encountered an error.");
		}
		else if (fetchTask.IsCompleted)
		{
			Debug.Log("Fetch completed successfully!");
		}
		// The messages above are only logs; whether values are applied depends on
		// Info.LastFetchStatus, not on the task state.
		var info = FirebaseRemoteConfig.Info;
		switch (info.LastFetchStatus)
		{
			case LastFetchStatus.Success:
				// Activation makes the fetched values visible to GetValue; ApplyData is queued
				// rather than called because this continuation can run off Unity's main thread.
				FirebaseRemoteConfig.ActivateFetched();
				UnityMainThreadDispatcher.Instance().Enqueue(() =>
				{
					ApplyData();
				});
				Debug.Log(String.Format("Remote data loaded and ready (last fetch time {0}).", info.FetchTime));
				break;
			case LastFetchStatus.Failure:
				// Failure reasons other than Error and Throttled log nothing.
				switch (info.LastFetchFailureReason)
				{
					case FetchFailureReason.Error:
						Debug.Log("Fetch failed for unknown reason");
						break;
					case FetchFailureReason.Throttled:
						Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
						break;
				}
				break;
			case LastFetchStatus.Pending:
				Debug.Log("Latest Fetch call still pending.");
				break;
		}
	}
	#endregion
}
