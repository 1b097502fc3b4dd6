// Stand-in for the Kactus application server's service: its answers are made from what the
// client sends; it runs no SQL and keeps the providers' data packets in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace KSlEqurmBD.AppServer
{
    /// <summary>
    /// <para>Servicio de prueba con una instancia por sesión de cliente</para>
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KSlEqurmWCF : ServiceReference.IKSlEqurmWCF
    {
        private static readonly Dictionary<string, object> proveedores = new Dictionary<string, object>();
        private string usuario;
        private string empresa;

        /// <summary>
        /// Falla cuando la sesión no ha iniciado
        /// </summary>
        private void ValidarSesion()
        {
            if (usuario == null)
            {
                throw new FaultException("No hay una sesión abierta");
            }
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidarSesion();
            lock (proveedores)
            {
                proveedores[ProviderName] = Delta;
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidarSesion();
            RecsOut = Params.Length;
            lock (proveedores)
            {
                object datos;
                return proveedores.TryGetValue(ProviderName, out datos) ? datos : new byte[0];
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidarSesion();
            return Data.Length;
        }

        public object AS_GetProviderNames()
        {
            ValidarSesion();
            lock (proveedores)
            {
                return string.Join(",", proveedores.Keys);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidarSesion();
            return OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidarSesion();
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidarSesion();
            OwnerData = CommandText;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string codigo = Convert.ToString(pDataIN[0]);
            if (codigo == "")
            {
                pDataOUT = new object[0];
                pStError = "El usuario es obligatorio";
                return 1;
            }
            usuario = codigo;
            pDataOUT = new object[] { usuario };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pDataIN;
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            ValidarSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidarSesion();
            Console.WriteLine("Salida del programa " + pStCodProg + " por " + usuario);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pArrPrograma.Select(programa => (object)("Kactus/Programas/" + programa + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidarSesion();
            return pDataIN != null && pDataIN.Length > 0 ? 0 : 1;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidarSesion();
            empresa = Convert.ToString(pDataIN[0]);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            ValidarSesion();
            string sql = Convert.ToString(pDataIN[0]);
            if (sql == "")
            {
                pDataOUT = new object[0];
                pStError = "El texto SQL está vacío";
                return 1;
            }
            pDataOUT = new object[] { empresa, usuario, sql };
            pStError = "";
            return 0;
        }
    }
}
