namespace StackingUp.Modules
{
    /// <summary>Prefab and pool names of the stacking game's objects.</summary>
    public enum StackType { Stack_Base }

    public enum ParticleType { MatchEffect, ComboEffect }

    public enum UIObjectType { AddScoreText }
}
