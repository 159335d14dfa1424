/*
 * Declares an interface that has no members.
 */
namespace FileViewer.Models
{
    public interface IFilterable
    {
    }
}
