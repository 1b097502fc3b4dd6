using System;
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace KSlEqurmBD
{
    #region Interfaces
    /// <summary>
    /// <para>Interfaz para el componente de RMT</para> 
    /// </summary>
    [ComVisibleAttribute(true), GuidAttribute("E83A6704-6F15-41A4-9FF5-D78C857439E1")]
    public interface IKSlEqurm
    {
        /// <summary>
        /// Inicializa cliente
        /// </summary>
        void Set_Appserver(string pStServidor, string pStServicio);

        /// <summary>
        /// Inicia sesión en el servicio
        /// </summary>
        int ProgramLogin(System.Object p_data_in, out System.Object p_data_out, out string p_txtError);

        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua
              , string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
    #endregion
}

namespace KSlEqurmBD.ServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://kactus", ConfigurationName = "ServiceReference.IKSlEqurmWCF", SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IKSlEqurmWCF
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AS_ApplyUpdates", ReplyAction = "http://kactus/IKSlEqurmWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AS_GetRecords", ReplyAction = "http://kactus/IKSlEqurmWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AS_DataRequest", ReplyAction = "http://kactus/IKSlEqurmWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AS_GetProviderNames", ReplyAction = "http://kactus/IKSlEqurmWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AS_GetParams", ReplyAction = "http://kactus/IKSlEqurmWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AS_RowRequest", ReplyAction = "http://kactus/IKSlEqurmWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AS_Execute", ReplyAction = "http://kactus/IKSlEqurmWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/ProgramLogin", ReplyAction = "http://kactus/IKSlEqurmWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/Generic", ReplyAction = "http://kactus/IKSlEqurmWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/BuscarFechaServidor", ReplyAction = "http://kactus/IKSlEqurmWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/ActualizarSalidas", ReplyAction = "http://kactus/IKSlEqurmWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/BuscarPathProgramaArreglo", ReplyAction = "http://kactus/IKSlEqurmWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/GenerarRMT", ReplyAction = "http://kactus/IKSlEqurmWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/AsignaEmpresa", ReplyAction = "http://kactus/IKSlEqurmWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKSlEqurmWCF/EjecutarSQL", ReplyAction = "http://kactus/IKSlEqurmWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
namespace KSlEqurmBD
{
    /// <summary>
    /// <para>Clase para el componente de RMT</para>
    /// </summary>
    [ComVisibleAttribute(true), ClassInterfaceAttribute(ClassInterfaceType.AutoDual), GuidAttribute("FBEDB214-3B53-42C3-9888-B518D9914AD2"), ProgIdAttribute("KSlEqurmBD.KSlEqurm")]
    public class KSlEqurm : IKSlEqurm, Midas.IAppServer, IDisposable
    {
        private ServiceReference.IKSlEqurmWCF com;
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        private string g_servidor;
        private string g_servicio;

        #region AppServer

        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            
            try
            {
                object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                {
                    return  System.DBNull.Value ;
                }
                else
                {
                    return result;
                }
                

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                
                InicializaServer();
                object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return result;
                }
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return result;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is DBNull)
            {
                Params = "";
            }

            object[] param_tot;
            if (Params is object[] && Params is DBNull == false)
            {
                param_tot = (object[])Params;
            }
            else
            {
                param_tot = new object[1] ;
                param_tot[0] = Params;
            }
            

            try
            {
                
                
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref param_tot , ref OwnerData);
                Params = "";

                return result;

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {

                InicializaServer();
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref param_tot, ref OwnerData);

                Params = "";

                return result;
            }
            catch (TimeoutException )
            {
                
                InicializaServer();
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref param_tot, ref OwnerData);

                Params = "";

                return result;
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {

            object[] param_tot;
            if (Data is DBNull == false)
            {
                param_tot = (object[])Data;
            }
            else
            {
                param_tot = new object[1];
                param_tot[0] = "";
            }
            
            try
            {
                return com.AS_DataRequest(ProviderName, param_tot);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, param_tot);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            
                
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
            
        }

        
        #endregion

        #region Metodos del Componente

        private void InicializaServer()
        {

            Set_Appserver(g_servidor, g_servicio);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }
        public void Set_Appserver(string pStServidor, string pStServicio)
        {
            g_servidor = pStServidor;
            g_servicio = pStServicio;
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKSlEqurmWCF>(g_servidor, g_servicio).Channel;
        }
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                System.Object[] datosEntrada = (object[])p_data_in;
                object[] retDataOut ;
                int retCodRes = com.ProgramLogin(datosEntrada, out retDataOut, out p_txtError);
                p_data_out= retDataOut;
                return retCodRes;

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] arrpDataIN;
            if (pDataIN is DBNull)
            {
                arrpDataIN = new object[]{""};
            }
            else
            {
                 arrpDataIN= (object[])pDataIN;
            }
            
            try
            {

                int retCodRes = com.Generic(arrpDataIN, out object[] retDataOut);
                pDataOUT = retDataOut;
                return retCodRes;

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        
        public void ActualizarSalidas(string pStCodProg )
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);

            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }

        public void BuscarPathProgramaArreglo(object pArrPrograma , string pStParams , string pStTipUsua 
            , string pStCodUsua , out object pDataOUT)
        {
            try
            {
                object[] arrpArrPrograma = (object[])pArrPrograma;
                com.BuscarPathProgramaArreglo(arrpArrPrograma, pStParams, pStTipUsua,pStCodUsua, out object[] arrpDataOUT);
                pDataOUT = arrpDataOUT;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] arrpDataIN = (object[])pDataIN;
                int retCodRes = com.GenerarRMT(arrpDataIN);

                return retCodRes;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] arrpDataIN = (object[])pDataIN;
                com.AsignaEmpresa(arrpDataIN);
                
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            
            try
            {
                object[] arrpDataIN = (object[])pDataIN;
                int retCodRes = com.EjecutarSQL(arrpDataIN, out object[] arrpDataOUT, out  pStError); 
                pDataOUT = arrpDataOUT;
                return retCodRes;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                object[] arrpDataIN = (object[])pDataIN;
                int retCodRes = com.EjecutarSQL(arrpDataIN, out object[] arrpDataOUT, out pStError);
                pDataOUT = arrpDataOUT;
                return retCodRes;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] arrpDataIN = (object[])pDataIN;
                int retCodRes = com.EjecutarSQL(arrpDataIN, out object[] arrpDataOUT, out pStError);
                pDataOUT = arrpDataOUT;
                return retCodRes;
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }


        #endregion

        public void Dispose()
        {

            if (com != null)
             {
                 if (((IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
                 {
                     ((IClientChannel)com).Abort();
                 }
                 else
                 {
                     ((IClientChannel)com).Close();
                 }
             }
        }

    }
}
