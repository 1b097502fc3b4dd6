// Stand-in for the Kactus application server: hosts the contract IKSlEqurmWCF on net.tcp so that
// the component can be started and tried here. Usage: mono AppServer.exe <puerto>
using System;
using System.ServiceModel;

namespace KSlEqurmBD.AppServer
{
    /// <summary>
    /// <para>Servidor de aplicaciones de prueba</para>
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string direccion = "net.tcp://localhost:" + args[0] + "/KSlEqurmWCF";
            ServiceHost host = new ServiceHost(typeof(KSlEqurmWCF));
            host.AddServiceEndpoint(typeof(ServiceReference.IKSlEqurmWCF), new NetTcpBinding(SecurityMode.Transport), direccion);
            host.Open();
            Console.WriteLine("Escuchando en " + direccion);
            Console.ReadLine();
            host.Close();
        }
    }
}
