// Stand-in for the Contoso licence server, which is not part of this project: a small HTTP server on
// 127.0.0.1 that refuses every request. Activation gets the invalid-key refusal; verification gets the
// same answer, which is not "success". The licence code reaches it through a proxy setting (http_proxy).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LicenseServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Refusing licence requests on 127.0.0.1:" + args[0]);
            Serve(listener);
        }

        public static void Serve(TcpListener listener)
        {
            byte[] body = Encoding.UTF8.GetBytes((string)Internal.ResourceTable.p3PmljJicK(4894));
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string line = reader.ReadLine();
                    Console.WriteLine(line);
                    while (!string.IsNullOrEmpty(line))
                    {
                        line = reader.ReadLine();
                    }
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }
    }
}
