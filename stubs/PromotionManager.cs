// Stand-in for the cross-promotion ad service's data manager (not rebuilt): nothing in the menus
// reads what it would load, so LoadData loads nothing.
public class PromotionManager
{
    public static readonly PromotionManager instance = new PromotionManager();

    public void LoadData()
    {
    }
}
