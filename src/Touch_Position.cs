/// <summary>
/// Key_Target of the touch leaderboard rows (E_BoardType.TotalTouch), one per touched part.
/// </summary>
public enum Touch_Position
{
    Body = 1,
    Breast = 2,
    Face = 3,
    Head = 4,
}
