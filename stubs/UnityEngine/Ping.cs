// Stand-in for Unity's UnityEngine.Ping: keeps the address it was made for; no ICMP is sent here.
namespace UnityEngine
{
    public sealed class Ping
    {
        private readonly string m_Ip;

        public Ping(string address)
        {
            m_Ip = address;
        }

        public string ip
        {
            get { return m_Ip; }
        }
    }
}
