namespace WFramework.Managers
{
    /// <summary>The games' global holder of the managers that the pages share.</summary>
    public class GlobalManager : WSingleton<GlobalManager>
    {
        public DataManager dataManager
        {
            get { return WSingleton<DataManager>.Instance; }
        }
    }
}
