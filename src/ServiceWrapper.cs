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
        /// Abre el canal hacia net.tcp://servidor/servicio
        /// </summary>
        public ServiceWrapper(string servidor, string servicio)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), new EndpointAddress("net.tcp://" + servidor + "/" + servicio));
            // The channel opens on its first call, so an unreachable server shows up there, not
            // here.
            Channel = factory.CreateChannel();
        }
    }
}
