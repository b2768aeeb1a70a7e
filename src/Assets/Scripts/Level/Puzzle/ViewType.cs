/// <summary>
/// 视图类型：俯视、侧视
/// </summary>
public enum ViewType
{
    Top,
    Side
}
