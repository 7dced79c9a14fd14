namespace GaldeZa.DI.Cest
{
    /// <summary>O código CEST no SAP Business One: o campo de usuário do item e do NCM que a pesquisa formatada preenche.</summary>
    public static class CodigoCestService
    {
        /// <summary>O campo de usuário do código CEST (OITM.U_TX_CodigoCest, que o ressarcimento da CAT 42 lê).</summary>
        public const string CodigoCestFieldName = "U_TX_CodigoCest";
    }
}
