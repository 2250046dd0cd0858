/// <summary>
/// The player's points, saved as playerScore.
/// </summary>
public static class ScoreManager
{
    /// <summary>
    /// Spends price when the score covers it; otherwise spends nothing and returns false.
    /// </summary>
    public static bool ClaimScore(int price)
    {
        int score = PlayerPrefsX.GetInt("playerScore");
        if (score < price)
            return false;
        PlayerPrefsX.SetInt("playerScore", score - price);
        return true;
    }
}
