/// <summary>
/// Unlocks the Google Play achievement that matches a game achievement's current level.
/// </summary>
public class ExternalAchievementsManager
{
    private static ExternalAchievementsManager instance;

    private ExternalAchievementsManager()
    {
    }

    public static ExternalAchievementsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ExternalAchievementsManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The Google id of the level about to be collected comes from ExternalAchievementsContainer;
    /// GooglePlayManager sends it only while signed in.
    /// </summary>
    public void UnlockAchievement(AchievmentType type)
    {
        int level = AchievmentManager.Instance.GetLevel((int)type);
        GooglePlayManager.UnlockAchievment(ExternalAchievementsContainer.Instance.GetId(type, level));
    }
}
