/*
 * Declares the call that records an IP with a description.
 */
namespace ZenvoTro.Kblog.IDAL
{
    public interface ILogService
    {
        int SetLoginIP(string ip, string describe);
    }
}
