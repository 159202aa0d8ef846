// Stand-in for the NFS-e integrator's shared library (nfsecomum): its log, one file in the
// current folder.
using System;

namespace nfsecomum
{
    public static class Log
    {
        private const String ARQUIVO = "nfsecomum.log";
        private static readonly object trava = new object();

        public static void WriteLine(String texto)
        {
            lock (trava)
            {
                System.IO.File.AppendAllText(ARQUIVO, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + texto + Environment.NewLine);
            }
        }
    }
}
