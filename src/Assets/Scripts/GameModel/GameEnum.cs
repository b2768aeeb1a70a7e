/// <summary>
/// Difficulty of a level
/// </summary>
public enum GameMode
{
    Beginner,
    Easy,
    Normal,
    Hard,
    Puzzle
}

/// <summary>
/// The puzzle a level plays
/// </summary>
public enum LevelType
{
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
/// The panel being shown
/// </summary>
public enum GameState
{
    MainUI,
    LevelUI,
    PlayUI,
    ResultUI
}
