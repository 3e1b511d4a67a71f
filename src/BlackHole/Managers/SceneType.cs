namespace BlackHole.Managers
{
    /// <summary>The three play modes, each with its own scene.</summary>
    public enum SceneType
    {
        Single,
        Classic,
        Battle,
    }

    /// <summary>The kinds of resources that ResManager loads, each under its own folder.</summary>
    public enum ResType
    {
        UIPrefab,
        BlackHolePrefab,
        BlackHoleAnimPrefab,
        ScenePrefab,
        AudioPrefab,
        PlayerSprite,
        Sprite,
        Audio,
        Materials,
    }

    public delegate void SceneLoadedCallBack();

    public delegate void BackToMainCallBack();
}
