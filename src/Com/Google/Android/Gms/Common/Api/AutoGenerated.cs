/// <summary>
/// Declares the identifiers and API shapes the game uses with Google Play Games. GPGSIds holds one
/// string constant per achievement and leaderboard. The rest are interfaces, enums and delegates
/// modelled on the Play Games and Google Mobile Services types. None of it has behaviour: callers
/// pass the GPGSIds constants as IDs, and they implement or consume the interfaces, getting results
/// through callbacks such as ResultCallback, ReportProgress and the System.Action parameters.
/// Several enums give explicit numbers, which fixes their values when cast to or from integers.
/// </summary>
public static class GPGSIds
{
	public const string achievement_collect_100000_coins = "YOUR_ACHIEVEMENT_ID_COLLECT_100000_COINS";
	public const string achievement_open_envy = "YOUR_ACHIEVEMENT_ID_OPEN_ENVY";
	public const string achievement_buy_all_tools_in_the_store = "YOUR_ACHIEVEMENT_ID_BUY_ALL_TOOLS_IN_THE_STORE";
	public const string leaderboard_leaders_by_points = "YOUR_LEADERBOARD_ID_LEADERS_BY_POINTS";
	public const string achievement_buy_all_sinners_in_the_store = "YOUR_ACHIEVEMENT_ID_BUY_ALL_SINNERS_IN_THE_STORE";
	public const string achievement_open_murder = "YOUR_ACHIEVEMENT_ID_OPEN_MURDER";
	public const string achievement_open_betrayal = "YOUR_ACHIEVEMENT_ID_OPEN_BETRAYAL";
	public const string achievement_open_violence = "YOUR_ACHIEVEMENT_ID_OPEN_VIOLENCE";
	public const string achievement_execution_of_hundreds_of_envious_persons = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_ENVIOUS_PERSONS";
	public const string achievement_execution_of_hundreds_of_greedy = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_GREEDY";
	public const string achievement_open_fraud = "YOUR_ACHIEVEMENT_ID_OPEN_FRAUD";
	public const string achievement_expand_the_cage_to_30_seats = "YOUR_ACHIEVEMENT_ID_EXPAND_THE_CAGE_TO_30_SEATS";
	public const string achievement_collect_300000_coins = "YOUR_ACHIEVEMENT_ID_COLLECT_300000_COINS";
	public const string achievement_collect_200000_coins = "YOUR_ACHIEVEMENT_ID_COLLECT_200000_COINS";
	public const string achievement_execution_of_hundreds_of_scammers = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_SCAMMERS";
	public const string leaderboard_the_richest_players = "YOUR_LEADERBOARD_ID_THE_RICHEST_PLAYERS";
	public const string achievement_execute_1000_sinners = "YOUR_ACHIEVEMENT_ID_EXECUTE_1000_SINNERS";
	public const string achievement_execution_of_hundreds_of_cruel = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_CRUEL";
	public const string achievement_open_greed = "YOUR_ACHIEVEMENT_ID_OPEN_GREED";
	public const string achievement_open_theft = "YOUR_ACHIEVEMENT_ID_OPEN_THEFT";
	public const string achievement_execution_of_hundreds_of_deceivers = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_DECEIVERS";
	public const string achievement_open_the_second_cave = "YOUR_ACHIEVEMENT_ID_OPEN_THE_SECOND_CAVE";
	public const string achievement_execution_of_hundreds_of_ambitious_people = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_AMBITIOUS_PEOPLE";
	public const string achievement_open_ambition = "YOUR_ACHIEVEMENT_ID_OPEN_AMBITION";
	public const string achievement_execution_of_hundreds_of_traitors = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_TRAITORS";
	public const string achievement_execution_of_hundreds_of_murderers = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_MURDERERS";
	public const string achievement_open_the_third_cave = "YOUR_ACHIEVEMENT_ID_OPEN_THE_THIRD_CAVE";
	public const string achievement_execution_of_hundreds_of_thieves = "YOUR_ACHIEVEMENT_ID_EXECUTION_OF_HUNDREDS_OF_THIEVES";
}

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Anything returned by an asynchronous call reports its outcome through getStatus.
	/// </summary>
	public interface Result
	{
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}

	/// <summary>
	/// The constraint lets onResult receive a specific result type while still guaranteeing that
	/// getStatus is available.
	/// </summary>
	public interface ResultCallback<R>
		where R : Com.Google.Android.Gms.Common.Api.Result
	{
		void onResult(R arg_Result_1);
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		/// <summary>
		/// The returned pending result wraps a Stats_LoadPlayerStatsResultObject, which is a
		/// separate type from the Stats_LoadPlayerStatsResult interface below.
		/// </summary>
		Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}

	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}

namespace DoozyUI
{
	/// <summary>
	/// With no explicit values All is 0, so it is the default of an unset SoundType field.
	/// </summary>
	public enum SoundType
	{
		All,
		UIButtons,
		UIElements,
	}
}

namespace GooglePlayGames
{
	/// <summary>
	/// Platform-specific operations. The methods taking an IntPtr expect a native API client
	/// handle, and GetPlayerStats reports its outcome only through its callback.
	/// </summary>
	internal interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

		TokenClient CreateTokenClient(bool reset);

		void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

		void SetGravityForPopups(System.IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
	}

	/// <summary>
	/// Reports a progress value for the given id, and the callback receives a bool outcome.
	/// </summary>
	internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// ReadCacheOrNetwork is 0, so it is the default when no source is chosen.
	/// </summary>
	public enum DataSource
	{
		ReadCacheOrNetwork,
		ReadNetworkOnly,
	}

	/// <summary>
	/// These values equal Android's Gravity constants, which are bit flags, so TOP (48) and LEFT
	/// (3) can be combined with | into 51.
	/// </summary>
	public enum Gravity
	{
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1,
	}

	public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);

	/// <summary>
	/// LeaderboardCollection, LeaderboardStart and LeaderboardTimeSpan all start at 1, so a default
	/// (0) value is not a named member.
	/// </summary>
	public enum LeaderboardCollection
	{
		Public = 1,
		Social = 2,
	}

	public enum LeaderboardStart
	{
		TopScores = 1,
		PlayerCentered = 2,
	}

	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly = 2,
		AllTime = 3,
	}

	public enum VideoCaptureMode
	{
		/// <summary>
		/// Unknown is -1, so 0 maps to File, and an uninitialised VideoCaptureMode reads as File
		/// rather than Unknown.
		/// </summary>
		Unknown = -1,
		File = 0,
		Stream = 1,
	}

	public enum VideoCaptureOverlayState
	{
		/// <summary>
		/// No member has the value 0, so default(VideoCaptureOverlayState) is unnamed.
		/// </summary>
		Unknown = -1,
		Shown = 1,
		Started = 2,
		Stopped = 3,
		Dismissed = 4,
	}

	public enum VideoQualityLevel
	{
		/// <summary>
		/// SD takes 0, which makes it the default quality rather than Unknown.
		/// </summary>
		Unknown = -1,
		SD = 0,
		HD = 1,
		XHD = 2,
		FullHD = 3,
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public enum EventVisibility
	{
		/// <summary>
		/// Starts at 1, so a zero EventVisibility matches neither member.
		/// </summary>
		Hidden = 1,
		Revealed = 2,
	}

	public interface IEventsClient
	{
		void FetchAllEvents(GooglePlayGames.BasicApi.DataSource source, System.Action<GooglePlayGames.BasicApi.ResponseStatus, System.Collections.Generic.List<GooglePlayGames.BasicApi.Events.IEvent>> callback);

		void FetchEvent(GooglePlayGames.BasicApi.DataSource source, string eventId, System.Action<GooglePlayGames.BasicApi.ResponseStatus, GooglePlayGames.BasicApi.Events.IEvent> callback);

		/// <summary>
		/// The step count is unsigned, so a negative increment cannot be expressed.
		/// </summary>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public delegate void MatchDelegate(GooglePlayGames.BasicApi.Multiplayer.TurnBasedMatch match, bool shouldAutoLaunch);
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public interface IDiscoveryListener
	{
		void OnEndpointFound(GooglePlayGames.BasicApi.Nearby.EndpointDetails discoveredEndpoint);

		void OnEndpointLost(string lostEndpointId);
	}

	public interface IMessageListener
	{
		void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}

	public enum InitializationStatus
	{
		Success = 0,
		VersionUpdateRequired = 1,
		InternalError = 2,
	}
}

namespace GooglePlayGames.BasicApi.Quests
{
	public enum MilestoneState
	{
		/// <summary>
		/// States start at 1 and run in order from NotStarted to Claimed, so a zero MilestoneState
		/// is unnamed.
		/// </summary>
		NotStarted = 1,
		NotCompleted = 2,
		CompletedNotClaimed = 3,
		Claimed = 4,
	}

	public enum QuestAcceptStatus
	{
		/// <summary>
		/// QuestAcceptStatus and QuestClaimMilestoneStatus share codes 0 through 4; only 5 and 6
		/// mean different things in each.
		/// </summary>
		Success = 0,
		BadInput = 1,
		InternalError = 2,
		NotAuthorized = 3,
		Timeout = 4,
		QuestNoLongerAvailable = 5,
		QuestNotStarted = 6,
	}

	public enum QuestClaimMilestoneStatus
	{
		Success = 0,
		BadInput = 1,
		InternalError = 2,
		NotAuthorized = 3,
		Timeout = 4,
		MilestoneAlreadyClaimed = 5,
		MilestoneClaimFailed = 6,
	}

	public enum QuestState
	{
		/// <summary>
		/// Begins at 1, so default(QuestState) is not a defined state.
		/// </summary>
		Upcoming = 1,
		Open = 2,
		Accepted = 3,
		Completed = 4,
		Expired = 5,
		Failed = 6,
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Receives both conflicting versions, each as metadata plus its raw bytes, along with a
	/// resolver on which the handler picks one.
	/// </summary>
	public delegate void ConflictCallback(GooglePlayGames.BasicApi.SavedGame.IConflictResolver resolver, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata original, byte[] originalData, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata unmerged, byte[] unmergedData);

	public enum ConflictResolutionStrategy
	{
		/// <summary>
		/// UseLongestPlaytime is 0, so it is the default strategy.
		/// </summary>
		UseLongestPlaytime,
		UseOriginal,
		UseUnmerged,
	}

	public interface IConflictResolver
	{
		/// <summary>
		/// Takes the metadata of whichever conflicting version should be kept.
		/// </summary>
		void ChooseMetadata(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata chosenMetadata);
	}
}
