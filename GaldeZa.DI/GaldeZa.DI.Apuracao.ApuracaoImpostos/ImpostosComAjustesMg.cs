using GaldeZa.DI.Impostos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    /// <summary>
    /// Configuração de ajuste vinculada a um imposto do regime especial de MG, já com o código da Sefaz da UF
    /// do estabelecimento (AjusteApuracaoUF).
    /// </summary>
    public class ImpostosComAjustesMg
    {
        public int IndicadorApuracaoICMSid { get; set; }
        public int ImpostoId { get; set; }
        public int CatImposto { get; set; }
        public int CodAjusteId { get; set; }
        public int OrigemProcesso { get; set; }
        public string NumeroProcesso { get; set; }
        public string Complemento { get; set; }
        public string DescricaoProcesso { get; set; }
        public string Sefaz { get; set; }
        public string UF { get; set; }
        public string Cfop { get; set; }
        public int CodigoUtilizacao { get; set; }
        public IndTipoApuracaoEnum OperacaoEnum { get; set; }
    }
}
