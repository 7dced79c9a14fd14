/*
 * A data holder for an item with one piece of behaviour: IsTabelaCodigosBebidasPisCofins checks
 * CodigoTabelaBebidas against a fixed array of two-character codes, and System.Linq supplies the
 * Contains it uses. The other members are plain auto-properties with no checks, so strings start
 * as null and numbers as zero.
 */
using System.Linq;

namespace GaldeZa.DI.Sped
{
    /// <summary>Item (produto ou serviço) de um estabelecimento: registro 0200 e afins.</summary>
    public class Item
    {
        /// <summary>
        /// Codes "01" through "13" stored as strings and compared by exact equality, so "5" or "
        /// 05" do not match "05", and a null CodigoTabelaBebidas gives false.
        /// </summary>
        private static readonly string[] TabelasBebidasPisCofins =
        {
            "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13"
        };

        public int EstabelecimentoId { get; set; }
        public string Codigo { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Descricao { get; set; }
        public string Unidade { get; set; }
        public decimal QtdUnidade { get; set; }
        public string CodigoAnterior { get; set; }
        public string CodigoBarras { get; set; }
        public short TipoItem { get; set; }
        public string CodigoExIpi { get; set; }
        public string CodigoNaturezaReceita { get; set; }
        public string Genero { get; set; }
        public string CodigoServico { get; set; }
        public string CodigoServicoFornecimento { get; set; }
        public decimal AliquotaIcms { get; set; }
        public string CodigoNcm { get; set; }
        public string NCMCode { get; set; }
        public string NcmDescription { get; set; }
        public string Cest { get; set; }
        public string CestItem { get; set; }
        public string TipoIsencao { get; set; }
        public string Fonte { get; set; }
        public int ItemClass { get; set; }
        public int ProductSrc { get; set; }
        public string TreeType { get; set; }
        public string DfltWH { get; set; }
        public decimal AvgPrice { get; set; }
        public int CodigoClassificacaoItem { get; set; }
        public string CodigoAtividadeEconomica { get; set; }
        /// <summary>
        /// Read by IsTabelaCodigosBebidasPisCofins and must be a zero-padded two-digit code to
        /// count, e.g. "07" returns true and "7" returns false.
        /// </summary>
        public string CodigoTabelaBebidas { get; set; }
        public string CodigoGrupoBebidas { get; set; }
        public string MarcaComercialBebidas { get; set; }
        public string TipoMedicamento { get; set; }
        public string IndApuracaoEstimulo { get; set; }
        public string ProdutoGnre { get; set; }
        public string CodigoDeAtividadeDaDecleracaoDeServico { get; set; }
        public string CodigoDeServicoDaDeclaracaoDeSercvico { get; set; }
        public string CodCombAnp { get; set; }
        public string TipoUtilizacao { get; set; }

        /// <summary>O item está numa das tabelas de bebidas frias da EFD Contribuições (registro 0208).</summary>
        public bool IsTabelaCodigosBebidasPisCofins() => TabelasBebidasPisCofins.Contains(CodigoTabelaBebidas);
    }
}
