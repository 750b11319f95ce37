namespace Presentation.Client.Infrastructure.Managers
{
    /// <summary>
    /// Marks the classes that call the backend API; service registration finds the managers by it.
    /// </summary>
    public interface IManager
    {
    }
}
