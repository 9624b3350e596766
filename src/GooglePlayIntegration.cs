public class GooglePlayIntegration
{
	public static GooglePlayIntegration Instance = new GooglePlayIntegration();

	// The Google Play button opens the achievements list.
	public void PressedUIButton()
	{
		AchievementsManager.instance.ShowAchievements();
	}
}
