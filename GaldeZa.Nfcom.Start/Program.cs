using System;
namespace GaldeZa.Nfcom.Start {
    internal static class Program {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main() {
            // Runs on this thread, which [STAThread] puts in a single-threaded apartment.
            UI.Program.Run();
        }
    }
}
