namespace GaldeZa.DI.Sped
{

    public enum IndicadorEmitenteEnum : short
    {
        /// <summary>EmissaoPropria</summary>
        EmissaoPropria = 0,

        /// <summary>Terceiros</summary>
        Terceiros
    }
}
