/// <summary>
/// Who is playing, as the social login reported it.
/// </summary>
public static class GamePlayer
{
	public static string PlayerId { get; set; }
	public static string PlayerName { get; set; }
	public static string FacebookPlayerId { get; set; }
	public static string PlayerPicture { get; set; }
}
