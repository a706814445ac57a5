/// <summary>
/// Labels the game-over cases: Normal, BestScore, Money, Score and Claim.
/// </summary>
public enum GameoverEnum
{
    Normal,
    BestScore,
    Money,
    Score,
    Claim
}
