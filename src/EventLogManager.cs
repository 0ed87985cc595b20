/// <summary>
/// Both logging methods have empty bodies, so calls record nothing.
/// </summary>
public static class EventLogManager
{
	public static void logGAEvents(string EventName)
	{ 

	}

	public static void logGABusinessEvents(string EventName, int amount)
	{
	}
}
