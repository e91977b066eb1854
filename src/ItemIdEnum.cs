/// <summary>
/// 商品编号
/// </summary>
public enum ItemIdEnum
{
    ShopVideoZuanShi,
    VIP,
    futurelibao
}
