/*
 * Tests drive the KSlEqurm component against a KSlEqurmWCF host opened in the same process on a
 * free loopback port. The constructor picks the port, opens the host and points the component at
 * it, and Dispose disposes the component and aborts the host. The service instance is per session
 * and rejects calls until ProgramLogin stores a user, so most tests call IniciarSesion first.
 * Several tests close and reopen the host to check that the component logs in again by itself.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KSlEqurmBD.AppServer;
using Xunit;

namespace KSlEqurmBD.Tests
{
    /// <summary>
    /// <para>Pruebas del componente contra el servidor de prueba en un puerto propio</para>
    /// </summary>
    public class KSlEqurmTests : IDisposable
    {
        /// <summary>
        /// Kept in a field so that a reopened host listens on the same address the component was
        /// given.
        /// </summary>
        private readonly int puerto;
        private readonly KSlEqurm componente = new KSlEqurm();
        private ServiceHost host;

        public KSlEqurmTests()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped right away so the
            // ServiceHost can bind it.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            AbrirServidor();
            // The service name must match the path used in AbrirServidor.
            componente.Set_Appserver("localhost:" + puerto, "KSlEqurmWCF");
        }

        private void AbrirServidor()
        {
            // A new ServiceHost is built on each call because a closed WCF host cannot be opened
            // again.
            host = new ServiceHost(typeof(KSlEqurmWCF));
            host.AddServiceEndpoint(typeof(ServiceReference.IKSlEqurmWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + puerto + "/KSlEqurmWCF");
            host.Open();
        }

        private void IniciarSesion()
        {
            // The stub accepts any non-empty first element as the user, so "ADMIN" gives code 0.
            Assert.Equal(0, componente.ProgramLogin(new object[] { "ADMIN", "secreto" }, out object datos, out string error));
        }

        public void Dispose()
        {
            componente.Dispose();
            // Abort does not wait for open sessions, and it does nothing harmful when a test has
            // already closed the host.
            host.Abort();
        }

        [Fact]
        public void ProgramLogin_DevuelveLosDatosDelUsuarioOElTextoDelServidor()
        {
            Assert.Equal(0, componente.ProgramLogin(new object[] { "ADMIN", "secreto" }, out object datos, out string error));
            // The stub returns the stored user as the only output element.
            Assert.Equal(new object[] { "ADMIN" }, (object[])datos);
            Assert.Equal(1, componente.ProgramLogin(new object[] { "", "" }, out datos, out error));
            Assert.Equal("El usuario es obligatorio", error);
        }

        [Fact]
        public void Lectura_DevuelveElPaqueteDelProveedor()
        {
            IniciarSesion();
            byte[] paquete = { 1, 2, 3 };
            object duenio = null;
            componente.AS_ApplyUpdates("Lectura", paquete, 0, out int errores, ref duenio);
            object parametros = DBNull.Value;
            Assert.Equal(paquete, componente.AS_GetRecords("Lectura", -1, out int registros, 0, null, ref parametros, ref duenio));
            // The stub reports Params.Length, so a count of 1 means DBNull went out as a
            // one-element array and came back as "".
            Assert.Equal(1, registros);
            Assert.Equal("", parametros);
            Assert.Equal(1, componente.AS_DataRequest("Lectura", DBNull.Value));
            // The provider dictionary is static and shared by every host and test, so only
            // containment is checked.
            Assert.Contains("Lectura", ((string)componente.AS_GetProviderNames()).Split(','));
            duenio = "dueño";
            Assert.Equal("dueño", componente.AS_GetParams("Lectura", ref duenio));
            Assert.Equal(paquete, componente.AS_RowRequest("Lectura", paquete, 0, ref duenio));
        }

        [Fact]
        public void Escritura_DevuelveDBNullYOwnerData()
        {
            IniciarSesion();
            object duenio = null;
            // The stub returns null here, so the expected DBNull comes from the component.
            Assert.Equal(DBNull.Value, componente.AS_ApplyUpdates("Escritura", new byte[] { 4 }, 0, out int errores, ref duenio));
            object parametros = null;
            componente.AS_Execute("Escritura", "UPDATE", ref parametros, ref duenio);
            // The stub copies CommandText into OwnerData.
            Assert.Equal("UPDATE", duenio);
        }

        [Fact]
        public void Reconexion_IniciaSesionDeNuevoConLosDatosDelPrimerLogin()
        {
            IniciarSesion();
            host.Close();
            AbrirServidor();
            object parametros = DBNull.Value;
            object duenio = null;
            // The new host has a new session with no user, so this call only succeeds if the
            // component logs in again; an unknown provider gives an empty byte array.
            Assert.IsType<byte[]>(componente.AS_GetRecords("Reconexion", -1, out int registros, 0, "", ref parametros, ref duenio));
            host.Close();
            AbrirServidor();
            Assert.Equal(0, componente.EjecutarSQL(new object[] { "SELECT 1" }, out object datos, out string error));
            // Index 1 of the EjecutarSQL output is the user, which proves the second relogin
            // reused "ADMIN".
            Assert.Equal("ADMIN", ((object[])datos)[1]);
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveElRelojDelServidor()
        {
            IniciarSesion();
            DateTime antes = DateTime.Now;
            // Client and server share one clock, so the server time must fall between the two
            // local readings.
            Assert.InRange(componente.BuscarFechaServidor(), antes, DateTime.Now);
        }

        [Fact]
        public void Generic_EnviaDBNullComoUnElemento()
        {
            IniciarSesion();
            Assert.Equal(0, componente.Generic(DBNull.Value, out object datos));
            // The stub echoes its input, so DBNull reaches it as one element and returns as "".
            Assert.Equal(new object[] { "" }, (object[])datos);
        }

        [Fact]
        public void EjecutarSQL_CorreEnLaEmpresaAsignada()
        {
            IniciarSesion();
            componente.AsignaEmpresa(new object[] { "EMP01" });
            Assert.Equal(0, componente.EjecutarSQL(new object[] { "SELECT 1" }, out object datos, out string error));
            // The output is {empresa, usuario, sql}, so index 0 holds the company set just before.
            Assert.Equal("EMP01", ((object[])datos)[0]);
            Assert.Equal(1, componente.EjecutarSQL(new object[] { "" }, out datos, out error));
            Assert.Equal("El texto SQL está vacío", error);
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DevuelveUnaRutaPorPrograma()
        {
            IniciarSesion();
            componente.BuscarPathProgramaArreglo(new object[] { "NM001", "NM002" }, "", "A", "ADMIN", out object datos);
            object[] rutas = (object[])datos;
            // The stub builds one path per program, "Kactus/Programas/NM002.exe" for the second.
            Assert.Equal(2, rutas.Length);
            Assert.Contains("NM002", (string)rutas[1]);
        }

        [Fact]
        public void ActualizarSalidas_CorreSoloConSesion()
        {
            // Before login, the server's FaultException must reach the caller as a COMException.
            Assert.Throws<COMException>(() => componente.ActualizarSalidas("NM001"));
            IniciarSesion();
            componente.ActualizarSalidas("NM001");
        }

        [Fact]
        public void GenerarRMT_DevuelveElCodigoDelServidor()
        {
            IniciarSesion();
            Assert.Equal(0, componente.GenerarRMT(new object[] { "RMT" }));
            // The stub returns 0 for a non-empty array and 1 for an empty one.
            Assert.Equal(1, componente.GenerarRMT(new object[0]));
        }

        [Fact]
        public void Errores_LleganComoCOMException()
        {
            COMException falla = Assert.Throws<COMException>(() => componente.BuscarFechaServidor());
            // The fault text is expected to pass unchanged into the exception message.
            Assert.Equal("No hay una sesión abierta", falla.Message);
            IniciarSesion();
            host.Close();
            falla = Assert.Throws<COMException>(() => componente.Generic(new object[] { "x" }, out object datos));
            Assert.Contains("El tiempo de inactividad ha sido superado", falla.Message);
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            IniciarSesion();
            componente.Dispose();
            // Once disposed, calls must fail as COMException rather than reconnecting.
            Assert.Throws<COMException>(() => componente.BuscarFechaServidor());
        }
    }
}
