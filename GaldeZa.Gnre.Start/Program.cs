namespace GaldeZa.Gnre.Start {
    /// <summary>
    /// Responsável pelo inicio da aplicação
    /// </summary>
    internal static class Program {
        /// <summary>
        /// Inicio da aplicação compilada. Chamada ao compilado da Classe Program na dll do UI.
        /// </summary>
        [System.STAThread]
        static void Main() {
            // Run executes on this thread, so it inherits Main's STA apartment.
            GaldeZa.Gnre.UI.Program.Run();
        }
    }
}
