/*
 * Contract for objects exposing a readable and writable menu id and name.
 */
namespace Belnevan.CommonService
{

    public interface ISysNavMenuObject
    {
        string MenuId { get; set; }

        string MenuName { get; set; }
    }
}
