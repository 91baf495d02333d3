namespace BRAVIRIA
{
    /// <summary>
    /// Implemented by pages that want to know when the app comes back to the front.
    /// </summary>
    public interface IApplicationLifecycle
    {
        void OnResume();
    }
}
