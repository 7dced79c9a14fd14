namespace GaldeZa.Gnre.UI
{
    /// <summary>Início do GaldeZa GNRE, chamado por GaldeZa.Gnre.Start.</summary>
    public static class Program
    {
        public static void Run() => GaldeZa.UI.Inicio.Run("GaldeZa GNRE");
    }
}

namespace GaldeZa.Nfcom.UI
{
    /// <summary>Início do GaldeZa NFCom, chamado por GaldeZa.Nfcom.Start.</summary>
    public static class Program
    {
        public static void Run() => GaldeZa.UI.Inicio.Run("GaldeZa NFCom");
    }
}

namespace GaldeZa.Mdfe.UI
{
    /// <summary>Início do GaldeZa MDF-e, chamado por GaldeZa.Mdfe.Start.</summary>
    public static class Program
    {
        public static void Run() => GaldeZa.UI.Inicio.Run("GaldeZa MDF-e");
    }
}
