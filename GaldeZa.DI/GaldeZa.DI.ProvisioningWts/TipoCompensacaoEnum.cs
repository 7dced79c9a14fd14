/*
 * Type of compensation, each with a Description text.
 */
using System.ComponentModel;

namespace GaldeZa.DI.ProvisioningWts
{
    /// <summary>
    /// Nenhum is -1 and nothing is worth 0 or 2. So default(TipoCompensacaoEnum) is 0, which is not
    /// Nenhum and is not any named member.
    /// </summary>
    public enum TipoCompensacaoEnum
    {
        [Description("")]
        Nenhum = -1,
        [Description("Processo Administrativo")]
        ProcessoAdministrativo = 1,
        [Description("Dcomp")]
        Dcomp = 3,
        [Description("Dcomp Reconhecido em Processo")]
        DcompReconhecidoemProcesso = 4
    }
}
