// Stand-in for the maker's sign-in window kit (Jwsem.Login.Interface): the window and page roles the program keeps track of.
namespace Jwsem.Login.Interface
{
    /// <summary>A sign-in window.</summary>
    public interface IWindow
    {
    }

    /// <summary>A page shown in a sign-in window.</summary>
    public interface IPage
    {
    }
}
