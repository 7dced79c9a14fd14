using Obberel.DI.B1.Helpers;

namespace Obberel.DI.B1.Version
{
    /// <summary>O que a empresa do SAP Business One tem habilitado.</summary>
    public static class SboVersion
    {
        /// <summary>A empresa usa várias filiais (OADM.MltpBrnchs): a configuração da NFS-e é a da filial do documento.</summary>
        public static bool IsMultFilialEnabled(string companyDb) => B1Helper.GetAdministration(companyDb).MltpBrnchs == eYesNo.eYes_Yes;
    }
}
