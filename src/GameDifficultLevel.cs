/// <summary>
/// Three difficulty levels whose values run from one to three.
/// </summary>
public enum GameDifficultLevel
{
    low = 1,
    mid = 2,
    high = 3,
}
