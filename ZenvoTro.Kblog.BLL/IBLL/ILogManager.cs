/*
 * Declares the business-layer call that records an IP with a description.
 */
namespace ZenvoTro.Kblog.IBLL
{
    public interface ILogManager
    {
        int SetLoginIP(string ip, string describe);
    }
}
