/// <summary>
/// Title selector for the table design: StageDate is the chosen design index.
/// </summary>
public class DesignButton : ScrollMaster_ButtleSetting {
	public int StageDate {
		get { return ScrollLen_LogData; }
	}
}
