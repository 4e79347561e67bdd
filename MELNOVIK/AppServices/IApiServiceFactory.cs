/*
 * An empty interface: it declares no members, so implementing it requires nothing.
 */
namespace MELNOVIK.AppServices
{
    public interface IApiServiceFactory
    {
    }
}
