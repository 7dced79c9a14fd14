using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI
{
    /// <summary>Registro I100 (tabela PisCofinsI100) gerado das contas configuradas, com os seus I200.</summary>
    public class PisCofinsI100LinqModel
    {
        public int Id { get; set; }
        public int EntidadeId { get; set; }
        public DateTime DataMovimento { get; set; }
        public decimal ValorTotalFaturamento { get; set; }
        /// <summary>
        /// This is an int, while ConfiguracaoPorContaContabilBlocoI.CstPisCofins is a string, so
        /// filling it from a configuration needs a conversion.
        /// </summary>
        public int CstPisCofins { get; set; }
        public decimal ValorTotalGeral { get; set; }
        public decimal ValorTotalEspecifico { get; set; }
        public decimal ValorBasePisPasep { get; set; }
        public decimal AliqPisPasep { get; set; }
        public decimal ValorPisPasep { get; set; }
        public decimal ValorBaseCofins { get; set; }
        public decimal AliqCofins { get; set; }
        public decimal ValorCofins { get; set; }
        public string InformacaoComplementar { get; set; }
        public int PisCofinsSettingId { get; set; }
        public bool GeradoAutomatico { get; set; }
        /// <summary>
        /// Starts as an empty list, so an I100 with no detailing still enumerates safely.
        /// </summary>
        public List<PisCofinsI200LinqModel> i200s { get; set; } = new List<PisCofinsI200LinqModel>();
    }

    /// <summary>Registro I200 (tabela PisCofinsI200): o valor de um campo do I100 numa conta, com os seus I300.</summary>
    public class PisCofinsI200LinqModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Holds the Id of the owning PisCofinsI100LinqModel.
        /// </summary>
        public int I100Id { get; set; }
        public int EntidadeId { get; set; }
        public DateTime DataMovimento { get; set; }
        /// <summary>
        /// This is a string, while NumeroCampoEnum is an int enum; the enum's summary gives the
        /// field as the two-digit text "02", "04" or "05".
        /// </summary>
        public string NumeroCampoI100 { get; set; }
        public string CodDetalhamentoId { get; set; }
        public decimal ValorDetalhado { get; set; }
        public string ContaContabil { get; set; }
        public bool GeradoAutomatico { get; set; }
        public List<PisCofinsI300LinqModel> i300s { get; set; } = new List<PisCofinsI300LinqModel>();
    }

    /// <summary>Registro I300 (tabela PisCofinsI300): um lançamento contábil que compõe o I200.</summary>
    public class PisCofinsI300LinqModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Holds the Id of the owning PisCofinsI200LinqModel.
        /// </summary>
        public int I200Id { get; set; }
        public int EntidadeId { get; set; }
        public DateTime DataMovimento { get; set; }
        public string CodDetalhamentoId { get; set; }
        public decimal ValorDetalhado { get; set; }
        public string ContaContabil { get; set; }
        public bool GeradoAutomatico { get; set; }
    }
}
