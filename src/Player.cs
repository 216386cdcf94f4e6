/// <summary>
/// Plain player data: a fixed number, plus an editable name and a score that starts at zero.
/// </summary>
public enum PlayerNumber
{
	FIRST,
	SECOND
}

public class Player
{
	public string Name { get; set; }
	public PlayerNumber Number { get; private set; }
	public int Score { get; set; }

	public Player (PlayerNumber number, string name)
	{
		Number = number;

		Name = name;

		Score = 0;
	}
}
