using System;

namespace GaldeZa.Dominio
{
    /// <summary>
    /// Documento (ou linha) de saída ou devolução que gera um ajuste do regime especial de ICMS de Minas Gerais,
    /// com o ICMS destacado e o valor do ajuste calculado.
    /// </summary>
    public class MovimentoAjusteRegimeEspecialMg
    {
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public DateTime DocLanc { get; set; }
        public string SeriesStr { get; set; }
        public string SubStr { get; set; }
        public int Serial { get; set; }
        public string ChaveNfe { get; set; }
        public string Model { get; set; }
        public string IndOper { get; set; }
        public string CardCode { get; set; }
        public string CodigoParticipante { get; set; }
        public int Utilizacao { get; set; }
        public string Item { get; set; }
        public decimal BaseImposto { get; set; }
        public decimal AliqImposto { get; set; }
        public decimal ValorIcmsDestacado { get; set; }
        public decimal ValorIcmsPresumido { get; set; }
        public decimal ValorAjuste { get; set; }
    }
}
