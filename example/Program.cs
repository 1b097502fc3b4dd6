using System;

namespace KSlEqurmBD.Example
{
    /// <summary>
    /// <para>Hace la parte del cliente Kactus: crea el componente, inicia sesión y pide la fecha del servidor</para>
    /// Uso: mono Example.exe servidor:puerto servicio usuario clave
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Expects four arguments. With fewer, it throws IndexOutOfRangeException before any
        /// connection is made.
        /// </summary>
        public static void Main(string[] args)
        {
            KSlEqurm componente = new KSlEqurm();
            componente.Set_Appserver(args[0], args[1]);
            int codigo = componente.ProgramLogin(new object[] { args[2], args[3] }, out object datos, out string error);
            Console.WriteLine(codigo + " " + error);
            // Only code zero is a successful login. The code and the error text are printed either
            // way.
            if (codigo == 0)
            {
                Console.WriteLine(componente.BuscarFechaServidor());
            }
            componente.Dispose();
        }
    }
}
