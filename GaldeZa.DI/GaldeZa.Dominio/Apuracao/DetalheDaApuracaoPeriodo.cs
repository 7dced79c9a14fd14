using System;

namespace GaldeZa.Dominio.Apuracao
{
    /// <summary>Obrigação a recolher de um período de apuração (E116, E250 do SPED Fiscal).</summary>
    public class DetalheDaApuracaoPeriodo
    {
        public int PeriodoApuracaoId { get; set; }
        public string UF { get; set; }
        public string CodigoObrigacao { get; set; }
        public decimal ValorRecolher { get; set; }
        public DateTime DataVencimentoObrigacao { get; set; }
        public string CodigoReceita { get; set; }
        public string Complemento { get; set; }
    }
}
