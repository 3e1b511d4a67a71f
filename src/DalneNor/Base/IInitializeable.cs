namespace DalneNor.Base
{
    /// <summary>
    /// A service of the kernel: Initialize when the kernel is created.
    /// </summary>
    public interface IInitializeable
    {
        void Initialize();
    }
}
