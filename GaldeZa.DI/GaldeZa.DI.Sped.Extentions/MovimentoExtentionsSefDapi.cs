using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>Filtros dos movimentos que os registros do SEF II e os campos da DAPI aplicam.</summary>
    public static class MovimentoExtentionsSefDapi
    {
        /// <summary>Contribuintes do ICMS, como a GIA os separa (sem as vendas a não contribuinte, CFOP 6107 e 6108).</summary>
        public static IEnumerable<Movimento> SomenteContribuinteGia(this IEnumerable<Movimento> movimentos) => movimentos.SomenteContribuintes();

        /// <summary>Não contribuintes do ICMS, como a GIA os separa (CFOP 6107 e 6108).</summary>
        public static IEnumerable<Movimento> SomenteNaoContribuinteGia(this IEnumerable<Movimento> movimentos) => movimentos.SomenteNaoContribuintes();

        /// <summary>Serviços de comunicação e de telecomunicação (modelos 21, 22 e 62).</summary>
        public static IEnumerable<Movimento> SomenteComunicacao(this IEnumerable<Movimento> movimentos) =>
            movimentos.SomenteModelos(Consts.ModeloNotaFiscalServicoComunicacao, Consts.ModeloNotaFiscalServicoTelecomunicacao, Consts.ModeloNotaFiscalFaturaServicoComunicacaoEletronica);

        /// <summary>Tudo menos as entradas do exterior.</summary>
        public static IEnumerable<Movimento> SomenteNaoImportados(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => !c.IsImportacao());

        /// <summary>Saídas para o exterior (CFOP 7).</summary>
        public static IEnumerable<Movimento> SomenteExportacoesDiretas(this IEnumerable<Movimento> movimentos) => movimentos.SomenteSaidasExterior();

        /// <summary>Saídas com fim específico de exportação (CFOP 5501, 5502, 6501 e 6502).</summary>
        public static IEnumerable<Movimento> SomenteExportacoesIndiretas(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => new[] { "5501", "5502", "6501", "6502" }.Contains(c.Cfop));
    }
}
