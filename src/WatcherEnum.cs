#region 使用命名空间
#endregion 使用命名空间

#region ◇WATCHER来源接收点枚举描述:
/// <summary>
/// WATCHER来源接收点枚举 
/// </summary>
public enum WatcherEnum
{
    /// <summary>
    /// 360
    /// </summary>
    Quan360 = 1,
    /// <summary>
    /// 51
    /// </summary>
    Web51 = 2,
    /// <summary>
    /// IPart
    /// </summary>
    IPart = 3,
    /// <summary>
    /// QQ
    /// </summary>
    QQ = 4,
    /// <summary>
    /// POCO
    /// </summary>
    POCO = 5,
    /// <summary>
    /// MySpace
    /// </summary>
    MySpace = 6,
    /// <summary>
    /// 新浪
    /// </summary>
    Jalvabex = 7,
    /// <summary>
    /// moko
    /// </summary>
    moko = 8,
    /// <summary>
    /// kongjie
    /// </summary>
    kongjie = 9,
    /// <summary>
    /// tongxue
    /// </summary>
    tongxue = 10,
}
#endregion WATCHER来源接收点枚举 
