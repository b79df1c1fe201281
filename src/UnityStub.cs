/// <summary>
/// The values are fixed so that integer codes map to a stable meaning.
/// </summary>
public enum AndroidDialogResult
{
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4,
    CLOSED = 5
}

public enum AndroidMonth
{
    /// <summary>
    /// The months are zero-based, so JANUARY is 0.
    /// </summary>
    JANUARY = 0,
    FEBRUARY = 1,
    MARCH = 2,
    APRIL = 3,
    MAY = 4,
    JUNE = 5,
    JULY = 6,
    AUGUST = 7,
    SEPTEMBER = 8,
    OCTOBER = 9,
    NOVEMBER = 10,
    DECEMBER = 11
}

/// <summary>
/// Handler that receives a CEvent argument.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);

public delegate void EventHandlerFunction();

public enum FacebookProfileImageSize
{
    large,
    normal,
    small,
    square
}

public enum GADBannerSize
{
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution
{
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}

/// Describes how large of a time window to load for a leaderboard.
public enum GCBoardTimeSpan
{
    /// Scores over the user's lifetime.
    ALL_TIME = 2,

    /// Scores earned in the last week.
    WEEK = 1,

    /// Scores earned today.
    TODAY = 0
}

/// Describes what collection to load for a leaderboard.
public enum GCCollectionType
{
    /// All scores are included regardless of the friend circle of the player.
    GLOBAL = 1,

    /// Scores from the player and their friends are included.
    FRIENDS = 0
}

public enum GPAchievementState
{
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}

public enum GPAchievementType
{
    TYPE_STANDARD,
    TYPE_INCREMENTAL
}

/// Enum for describing how large of a time window to load for a leaderboard.
public enum GPBoardTimeSpan
{
    /// Scores over the user's lifetime.
    ALL_TIME = 2,

    /// Scores earned in the last week.
    WEEK = 1,

    /// Scores earned today.
    TODAY = 0
}

/// Enum describing what collection to load for a leaderboard.
public enum GPCollectionType
{
    /// All scores are included, not just friends.
    GLOBAL = 0,

    /// Only scores from friends are included.
    FRIENDS = 1
}

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

// Data saving
public static class GoogleCloudSlot
{
    public const int SLOT_0 = 0;
    public const int SLOT_1 = 1;
    public const int SLOT_2 = 2;
    public const int SLOT_3 = 3;
}

public enum GoogleGenger
{
    Unknown = 2,
    Male = 1,
    Female = 0
}
