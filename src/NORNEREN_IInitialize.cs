/// <summary>
/// Set-up and tear-down hooks of the NORNEREN singletons and panels; the singleton bases call
/// Initialize once when they make or find the instance.
/// </summary>
public interface NORNEREN_IInitialize
{
    void Initialize();
    void UnInitialize();
}
