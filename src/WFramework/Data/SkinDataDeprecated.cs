namespace WFramework
{
    /// <summary>The skin names of the older skin data, whose unlock popups kept PlayerPrefs keys by name.</summary>
    public static class SkinDataDeprecated
    {
        public static string[] skinName = { "Default", "Woven", "Soccer", "Retro" };
    }
}
