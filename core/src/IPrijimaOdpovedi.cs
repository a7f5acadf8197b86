/*
 * Marks a gateway whose messages can get replies; the replies are fetched through
 * WebService.DejOdpovedi by the message's service ID.
 */
namespace core
{
    public interface IPrijimaOdpovedi
    {
    }
}
