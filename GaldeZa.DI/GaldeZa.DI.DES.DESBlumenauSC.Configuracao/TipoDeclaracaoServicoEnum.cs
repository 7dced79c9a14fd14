/*
 * Declaration scope, 1 to 3: taken services, provided services, or both. The Description texts
 * exclude providers from Blumenau in the taken cases.
 */
using System.ComponentModel;

namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public enum TipoDeclaracaoServicoEnum
    {
        [Description("Declaração de serviços tomados exceto prestadores de Blumenau")]
        ServicosTomadosExcetoBlumenau = 1,

        [Description("Declaração de serviços prestados")]
        ServicosPrestados = 2,

        [Description("Declaração de serviços prestados e tomados exceto prestadores de Blumenau")]
        ServicosPrestadosETomadosExectoBlumenau = 3
    }
}
