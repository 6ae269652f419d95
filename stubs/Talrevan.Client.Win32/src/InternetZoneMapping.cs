// Stand-in for the Win32 wrapper that maps URLs into Internet Explorer security zones
// (the ZoneMap settings of Windows). There are no security zones here, so a mapping has no effect.
namespace Talrevan.Client.Win32
{
    public class InternetZoneMapping
    {
        public void Add(int zone, string url)
        {
        }
    }
}
