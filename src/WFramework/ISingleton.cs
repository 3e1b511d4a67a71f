namespace WFramework
{
    /// <summary>
    /// 单例接口: what WSingletonCreator calls on a singleton it has just found or made.
    /// </summary>
    public interface ISingleton
    {
        void OnSingletonInit();
    }
}
