// Stand-in for Unity's UnityEngine.Ping: the game only names the type; no ICMP is sent here.
namespace UnityEngine
{
    public sealed class Ping
    {
    }
}
