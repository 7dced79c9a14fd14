using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico
{
    public interface ITodasNotasDeEntradaDeServico
    {
        /// <summary>As linhas das notas de entrada de serviço dos DocEntrys dos parâmetros, com ou sem as linhas de imposto.</summary>
        List<LinhaCabecalhoDocumentoSAP> ObterNotasDEEntradaDeServicoPorDocEntry(ParametrosDocumentosSAP parametros, bool comImpostos);

        /// <summary>Os DocEntrys das notas de entrada que referenciam os documentos informados.</summary>
        List<int> ObterDocsEntriesDeNotaDeEntradaPorReferencias(int entidadeId, int[] docEntrysReferenciados);
    }

    public interface ITodasNotasDeSaidaDeServico
    {
        List<LinhaCabecalhoDocumentoSAP> ObterNotasDeSaidaDeFaturamento(ParametrosDocumentosSAP parametros);
    }

    public interface ITodosOsImpostosRetidosDoDocumento
    {
        List<ImpostoRetido> TodosOsImpostosDoDocumentoPorDocEntry(ParametrosDocumentosSAP parametros);

        List<ImpostoRetido> TodosOsImpostosDoDocumentoPorDocEntryELinhaDoDocumento(ParametrosDocumentosSAP parametros);
    }
}
