using System.ComponentModel;

namespace GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP
{
    /// <summary>
    /// IND_AJ dos registros de ajuste da EFD Contribuições (M215/M220, M615/M620).
    /// </summary>
    public enum IndicadorTipoAjusteEnum
    {
        [Description("Ajuste de redução")]
        AjusteReducao = 0,

        [Description("Ajuste de acréscimo")]
        AjusteAcrescimo = 1
    }
}
