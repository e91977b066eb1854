/// <summary>
/// 单例基类：mInstance 与 Instance 是同一个对象
/// </summary>
public class Singleton<T> where T : new()
{
    public static T mInstance = new T();

    public static T Instance
    {
        get { return mInstance; }
    }
}
