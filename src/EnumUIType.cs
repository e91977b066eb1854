/// <summary>
/// 界面类型
/// </summary>
public enum EnumUIType
{
    /// <summary>
    /// Values run from 0 in this order; MenuScene sizes UIDepth.panelRTFs by their count and
    /// indexes it by each value.
    /// </summary>
    PanelMain,
    Underframe,
    SelectGunPanel,
    ChoiceLevelPanel,
    AchievementPanel,
    AwardPagePanel,
    TaskPanel,
    TurntablePanel,
    TextPanel,
    SevenDaySignInPagePanel,
    GunStorePagePanel,
    GunUpgradePanel,
    RoleupgradePanel,
    GoldAndDiamondShopPanel,
    GoldLackPagePanel,
    LuckyGiftPanel,
    m500GiftPanel,
    shihuangzheGiftPanel,
    huoliyazhiGiftPanel,
    weilaizhanshiGiftPanel,
    youlingGiftPanel
}
