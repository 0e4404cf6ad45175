/*
 * Pairs a player name with a score as one serializable leaderboard entry.
 */
using System;

[Serializable]
public class Highscore
{
	public Highscore(string name, int score)
	{
		this.name = name;
		this.score = score;
	}

	public string name;

	public int score;
}
