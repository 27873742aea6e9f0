using UnityEngine;

/// <summary>
/// The achievements, in the order the achievements menu lists them. Each one's progress is kept in
/// PlayerPrefs; it is done once the progress reaches its goal.
/// </summary>
public static class AchievementData
{
	public class Achievement
	{
		public string Id;
		public string Title;
		public string Description;
		public int Goal;

		public Achievement(string id, string title, string description, int goal)
		{
			Id = id;
			Title = title;
			Description = description;
			Goal = goal;
		}

		public int Progress
		{
			get { return PlayerData.GetIntSecure("Achievement" + Id); }
			set { PlayerData.SetIntSecure("Achievement" + Id, value); }
		}
	}

	public static Achievement[] Achievements =
	{
		new Achievement("FirstRun", "First Steps", "Play your first run", 1),
		new Achievement("Runs50", "Regular", "Play 50 runs", 50),
		new Achievement("Coins1000", "Pocket Money", "Collect 1,000 coins", 1000),
		new Achievement("Coins50000", "Savings", "Collect 50,000 coins", 50000),
		new Achievement("Distance1000", "Jogger", "Run 1,000m in one run", 1000),
		new Achievement("Distance5000", "Marathon", "Run 5,000m in one run", 5000),
		new Achievement("Score100000", "High Scorer", "Score 100,000 in one run", 100000),
		new Achievement("Costume", "Dressed Up", "Buy a costume", 1),
	};

	public static int CompletedAchievements()
	{
		int completed = 0;
		foreach (Achievement achievement in Achievements)
		{
			if (achievement.Progress >= achievement.Goal)
			{
				completed++;
			}
		}
		return completed;
	}

	/// <summary>
	/// Reports every completed achievement to the game centre.
	/// </summary>
	public static void SendAchievementsToGameCenter()
	{
		foreach (Achievement achievement in Achievements)
		{
			if (achievement.Progress >= achievement.Goal)
			{
				AVGameCenterUnity.ReportAchievement(achievement.Id, 100f);
			}
		}
	}
}
