using System.ServiceModel;

namespace KSlEqurmBD.KactusDiscovery
{
    /// <summary>
    /// <para>Crea el canal WCF hacia el servidor de aplicaciones Kactus</para>
    /// </summary>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// Canal hacia el servicio
        /// </summary>
        public T Channel { get; private set; }

        /// <summary>
        /// valueA: servidor y puerto, valueB: nombre del servicio
        /// </summary>
        public ServiceWrapper(string valueA, string valueB)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), new EndpointAddress("net.tcp://" + valueA + "/" + valueB));
            Channel = factory.CreateChannel();
        }
    }
}
