/*
 * Plain data carrier for one adjustment movement with no logic: document keys (model, object type,
 * entry, series, number), amounts, adjustment and SEFAZ codes, a copy of the participant's
 * registration data, and ISS and fiscal-process ids. Every member is an auto-property, so unset
 * numbers read 0, flags read false and text reads null. Only the three nullable dates can tell
 * "not set" apart from a real value.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.Dominio.AjusteApuracaoMov
{
    /// <summary>
    /// Movimento de ajuste da apuração de um imposto (E111/E113/E115, E220, ...) como os serviços de encerramento
    /// da apuração o montam e o repositório o lê; as datas que podem faltar ficam nulas até a gravação na tabela
    /// AjusteApuracaoMovimento.
    /// </summary>
    public class AjusteApuracaoMovimento
    {
        public int ID { get; set; }
        public string ModeloFiscal { get; set; }
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public decimal BaseImposto { get; set; }
        public decimal AliqImposto { get; set; }
        public decimal ValorOutros { get; set; }
        public int PeriodoApuracao { get; set; }
        /// <summary>
        /// Entidade, Imposto and TipoImposto are plain int codes; no enum type limits their values
        /// here.
        /// </summary>
        public int Entidade { get; set; }
        public int Imposto { get; set; }
        public int TipoImposto { get; set; }
        public string AjusteApuracao { get; set; }
        public string NumeroDeclaracao { get; set; }
        public string ProcessoNumero { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime? DataDocumento { get; set; }
        public DateTime? DataDocumentoVinculado { get; set; }
        public string Item { get; set; }
        public string ProcessoComplemento { get; set; }
        public string Complemento { get; set; }
        /// <summary>
        /// Valor is separate from BaseImposto, AliqImposto and ValorOutros; nothing here derives
        /// one from the others.
        /// </summary>
        public decimal Valor { get; set; }
        public int GIA { get; set; }
        public decimal ValorIcmsDevido { get; set; }
        public bool OrigemMovimentoAjuste { get; set; }
        public string IECentralizadora { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string CodigoComplemento { get; set; }
        public string UF { get; set; }
        public int IndApuracaoICMSid { get; set; }
        /// <summary>
        /// Kept as a raw int beside the IndicadorOperacaoEnum property below; they are separate
        /// properties, and nothing here keeps them in step.
        /// </summary>
        public int IndicadorOperacao { get; set; }
        public string ChaveAcesso { get; set; }
        public string TipoDado1 { get; set; }
        public string TipoDado2 { get; set; }
        public string TipoDado3 { get; set; }
        /// <summary>
        /// From here to CodIBGE, the participant's name, documents and address are copied onto the
        /// movement as text, so the movement carries them without a separate lookup.
        /// </summary>
        public string BPCode { get; set; }
        public string Participante { get; set; }
        public string CardName { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string SUFRAMA { get; set; }
        public string IE { get; set; }
        public string BPUF { get; set; }
        public string Municipio { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string ComplementoEndereco { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Pais { get; set; }
        public string CodIBGE { get; set; }
        public int TipoDeducaoApuracaoIssId { get; set; }
        public int TipoObrigacaoIssId { get; set; }
        public int OrigemProcessoFiscalId { get; set; }
        public string CodigoMotivoEstornoDAPI { get; set; }
        public int TipoProcessoFiscalId { get; set; }
        public decimal VIVInt { get; set; }
        public decimal VTB { get; set; }
        public decimal BaseEntradas { get; set; }
        public decimal BCO { get; set; }
        public decimal VCV { get; set; }
        public string CodigoAjusteSefaz { get; set; }
        public string CodInfAdicional { get; set; }
        public string DescInfAdicional { get; set; }
        public string Cfop { get; set; }
        public int UsageId { get; set; }
        public string CodigoReceita { get; set; }
        public string NumDocArrecadacaoEstadual { get; set; }
        public string TipoDocArrecadacao { get; set; }
        public DateTime? DataVencimentoObrigacao { get; set; }
        public string CodigoObrigacao { get; set; }
        public bool NaoGerarDebEspec { get; set; }
        public int TipoAjuste { get; set; }
        public int CatImposto { get; set; }
        /// <summary>
        /// Separate from DataVencimentoObrigacao; neither is computed from the other here.
        /// </summary>
        public int DiasVencimento { get; set; }
        public GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IndicadorOperacaoEnum IndicadorOperacaoEnum { get; set; }
        /// <summary>Ajuste de deferimento a crédito ou a débito que gera informação adicional da apuração.</summary>
        public bool DeferimentoCred { get; set; }
        /// <summary>
        /// Set independently of DeferimentoCred; nothing here stops both from being true at once.
        /// </summary>
        public bool DeferimentoDeb { get; set; }
        public int DcomplUtilizacao { get; set; }
        public string CodigoInformacaoAdicional { get; set; }
    }
}
