namespace CalbeTro.Platform.Support.UI.View
{
    /// <summary>
    /// A view the user sees: it can be shown and closed.
    /// </summary>
    public interface IView
    {
        void Show();
        void Close();
    }
}
