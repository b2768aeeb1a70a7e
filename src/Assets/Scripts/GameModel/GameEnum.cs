/// <summary>
/// 游戏模式
/// </summary>
public enum GameMode
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so Beginner is 0 and Puzzle is 4;
    /// reordering changes any value stored as a number.
    /// </summary>
    Beginner,
    Easy,
    Normal,
    Hard,
    Puzzle
}

/// <summary>
/// 关卡类型
/// </summary>
public enum LevelType
{
    /// <summary>
    /// Also numbered from 0 in declaration order.
    /// </summary>
    LevelBiggerNumber,
    LevelBiggerNumber2,
    LevelSunShine,
    LevenHanoi,
    LevelSmallToLarge,
    LevelOddColor,
    LevelBiggerSquare,
    LevelColock,
    LevelMissColor,
    LevelTextColor,
    LevelHand,
    LevelSum,
    LevelMaxDice,
    LevelMoveArrow,
    LevelFindRepeat,
    LevelToilet,
    LevelShapeCount,
    LevelOddCode,
    LevelSum2,
    LevelOddEmoji
}

/// <summary>
/// 游戏状态
/// </summary>
public enum GameState
{
    MainUI,
    LevelUI,
    PlayUI,
    ResultUI
}
