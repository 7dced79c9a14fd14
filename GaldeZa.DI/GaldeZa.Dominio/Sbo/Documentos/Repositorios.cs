/*
 * Declares read contracts for SAP Business One documents: the document itself, the filial ids with
 * documents, line taxes and fiscal extensions. The company is passed on every call.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Documentos.Filtros;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    public interface ITodosOsDocumentosDoSap
    {
        DocumentoDoSap ObterDocumentoDoSapPor(IEmpresaDoSap empresa, int docEntry, int objType);

        /// <summary>As filiais (BPLId) que têm documentos dos tipos e do período dos filtros.</summary>
        List<int> ObterBplIdsComDocumentos(IEmpresaDoSap empresa, FiltroDocumentoSapPorTipo filtroPorTipo, FiltroDocumentoSapPorData filtroPorData);
    }

    public interface ITodosOsImpostosDoDocumentoDoSap
    {
        /// <summary>
        /// Takes many documents at once and only the requested tax types.
        /// </summary>
        IEnumerable<ImpostoDoDocumentoDoSap> ObterPor(IEmpresaDoSap empresa, IdDoDocumento[] documentos, int[] tiposDeImposto);
    }

    public interface ITodasExtensoesDosImpostosDoDocumento
    {
        /// <summary>
        /// The argument order is objType then docEntry, the reverse of ObterDocumentoDoSapPor, so
        /// swapped ints compile without error.
        /// </summary>
        ExtensoesDosImpostosDoDocumento ObterPorDocumento(IEmpresaDoSap empresa, int objType, int docEntry);
    }
}
