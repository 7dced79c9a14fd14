using System.Collections.Generic;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using Obberel.DI;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes
{
    /// <summary>
    /// As linhas dos documentos do SAP que o F100 importa, com o PIS e a COFINS de cada linha (uma linha por imposto),
    /// pelo mesmo filtro dos ajustes.
    /// </summary>
    public class TodasLinhasCabecalhosDocumentosSAPRegistroF100 : ITodasLinhasCabecalhosDocumentosSAPRegistroF100
    {
        public List<LinhaCabecalhoDocumentoSAP> ObterDocumentosParaRegistroF100Contribuicoes(ParametrosDocumentoSapContrib parametros)
        {
            return Connection.Instance.Query(TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS.Consulta(parametros, true), LeitorDeRegistros.Ler<LinhaCabecalhoDocumentoSAP>);
        }
    }
}
