/// <summary>
/// Title selector for the number of players: PeopleDate is the chosen entry plus one.
/// </summary>
public class NumberOfPeopleButton : ScrollMaster_ButtleSetting {
	public int PeopleDate {
		get { return ScrollLen_LogData + 1; }
	}
}
