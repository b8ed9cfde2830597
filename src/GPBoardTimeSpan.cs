/// <summary>
/// Leaderboard time spans: daily 0, weekly 1, all time 2.
/// </summary>
public enum GPBoardTimeSpan
{
    TIME_SPAN_DAILY = 0,
    TIME_SPAN_WEEKLY = 1,
    TIME_SPAN_ALL_TIME = 2
};
