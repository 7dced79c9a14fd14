using System.Collections.Generic;

namespace GaldeZa.Dominio.ProcessoReferenciadoFiltros
{
    /// <summary>
    /// Filtro de um processo referenciado (tabela ProcessoReferenciadoFiltros): o código do CFOP, CST ou utilização
    /// que os documentos do processo devem ter.
    /// </summary>
    public class ProcessoReferenciadoFiltro
    {
        public int EntidadeId { get; set; }
        public TipoFiltroEnum TipoFiltroEnum { get; set; }
        public string RelacaoCodigo { get; set; }
    }

    public interface ITodosOsProcessosReferenciadosFiltros
    {
        /// <summary>Os filtros dos processos referenciados da entidade.</summary>
        List<ProcessoReferenciadoFiltro> ObterPorEntidade(int entidadeId);
    }
}
