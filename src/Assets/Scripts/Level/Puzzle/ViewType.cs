/// <summary>
/// Which way a Hanoi tower is seen from
/// </summary>
public enum ViewType
{
    Top,
    Side
}
