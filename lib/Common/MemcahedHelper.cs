using System;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Common
{
    /// <summary>The site's memcached (appSetting "memcached", host:port), over its text protocol.</summary>
    public static class MemcahedHelper
    {
        /// <summary>Removes a key; true when it was there.</summary>
        public static bool Delete(string key)
        {
            string[] server = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["memcached"]).Split(':');
            using (TcpClient client = new TcpClient(server[0], int.Parse(server[1])))
            using (NetworkStream stream = client.GetStream())
            {
                byte[] command = Encoding.UTF8.GetBytes("delete " + key + "\r\n");
                stream.Write(command, 0, command.Length);
                return new StreamReader(stream, Encoding.ASCII).ReadLine() == "DELETED";
            }
        }
    }
}
