using System;
using GaldeZa.Mdfe.UI;

namespace GaldeZa.Mdfe.Start
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs on this thread, which [STAThread] makes a single-threaded apartment.
            GaldeZa.Mdfe.UI.Program.Run();
        }
    }
}
