// Stand-in for Boo.Lang's List<T>, which AchievementPanel uses: the .NET list does the work.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T>
    {
    }
}
