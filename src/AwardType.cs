/// <summary>
/// 奖励页显示的奖励类型
/// </summary>
public enum AwardType
{
    None,
    BuyDiamond,
    BuyGold,
    WatchVideoGetGold,
    WatchVideoGetDiamond,
    AwardInTurntable,
    GetGun,
    GetSkin,
    /// <summary>
    /// GoldAndDiam: TurntableEvent stores the gold in awardNum2 and the diamonds in awardNum.
    /// </summary>
    GoldAndDiam,
    M500gift,
    juckmengift,
    firegift,
    futuregift,
    ghostgift
}
