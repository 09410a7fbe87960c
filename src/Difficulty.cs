/// <summary>
/// Holds a difficulty level as static state, starting at 0.
/// </summary>
public static class Difficulty
{
    public static int diffLvl = 0;
}
