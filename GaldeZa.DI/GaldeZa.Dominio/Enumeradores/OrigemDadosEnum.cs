using System.ComponentModel;

namespace GaldeZa.Dominio.Enumeradores
{
    /// <summary>De onde vieram os saldos de um balancete: do SAP Business One ou de uma planilha importada.</summary>
    public enum OrigemDadosEnum
    {
        [Description("SAP Business One")]
        SAPB1 = 1,

        [Description("Excel")]
        Excel = 2
    }
}
