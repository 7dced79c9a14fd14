/*
 * Declares the accounting data-source contract. It has two enums, one for account nature and one
 * for layout version, and an interface. The interface exposes period dates, generation flags, the
 * entity, its contabilistas and a list property for each record family, including the K-suffixed
 * consolidated-group registers. Its query methods take either a PeriodoContabil or an explicit
 * date range and return lists. It fixes only shapes and types, so how and when the lists get
 * filled is up to the implementing class.
 */
using System;
using System.Collections.Generic;
using Obberel.DI.B1;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;
using GaldeZa.DI.SpedContabil.DemonstracaoDeResultado;
using GaldeZa.DI.SpedContabil.TransferenciaSaldoPlanoAnterior;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using TransferenciaDeSaldosDoPlanoAnterior = GaldeZa.DI.SpedContabil.TransferenciaSaldoPlanoAnterior.TransferenciaDeSaldosDoPlanoAnterior;
using HistoricoPadrao = GaldeZa.DI.Sped.Models.HistoricoPadrao;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Values run 1 to 5, plus 9 for Outras. The numbers 6 to 8 and the default 0 are not named, so
    /// casting stored data can yield an undefined value for which Enum.IsDefined returns false.
    /// </summary>
    public enum NaturezaDaContaEnum
    {
        ContasDeAtivos = 1,
        ContasDePassivo = 2,
        PatrimonioLiquido = 3,
        ContasDeResultado = 4,
        ContasDeCompensacao = 5,
        Outras = 9
    }

    /// <summary>
    /// Numbering starts at 1, so the default 0 matches no layout; an implementation that never
    /// assigns CodigoLayoutEcd holds that undefined value.
    /// </summary>
    public enum VersaoECDLayoutEnum
    {
        Layout1 = 1,
        Layout2 = 2,
        Layout3 = 3,
        Layout4 = 4,
        Layout5 = 5,
        Layout6 = 6,
        Layout7 = 7,
        Layout8 = 8,
        Layout9 = 9,
        /// <summary>
        /// These aliases share values with the LayoutN members, so they compare equal with them;
        /// for example Ecd7 and Layout7 are both 7. ToString on such a value may return either
        /// name.
        /// </summary>
        Ate_2013 = Layout3, Ate_2015 = Layout3, Apartir_2013 = Layout5, Apartir_2017 = Layout6, Apartir_2018 = Layout7, Ecd7 = Layout7
    }

    public interface IContabilStore
    {
        /// <summary>
        /// Get-only here, so callers cannot set it through the interface.
        /// </summary>
        string NomeQuantidadeTotalArquivo { get; }
        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        bool GerarPeriodoAnteriorDRE { get; set; }
        bool GerarSomenteContasComMovimento { get; set; }
        /// <summary>
        /// This is a second date pair, independent of DataInicial and DataFinal; nothing in the
        /// interface links the two pairs or keeps either one ordered.
        /// </summary>
        DateTime DataInicialAnterior { get; set; }
        DateTime DataFinalAnterior { get; set; }
        bool RegistroI075 { get; set; }
        bool GerarCentroDeCusto { get; set; }
        bool ConsiderarCodigoContaDR { get; set; }
        int FormaDaEscrituracaoContabil { get; set; }
        Entidade Entidade { get; set; }
        IList<Contabilista> Contabilistas { get; set; }
        ParametroSpedContabil ParametroSpedContabil { get; set; }
        VigenciaDoVinculoDoPlanoDeContas VigenciaDoVinculoDoPlanoDeContas { get; set; }
        List<PeriodoContabil> PeriodosContabeis { get; set; }
        List<TransferenciaDeSaldosDoPlanoAnterior> SaldosDosPlanosAnteriores { get; set; }
        Municipio Municipio { get; set; }
        /// <summary>
        /// Two overloads: one takes a PeriodoContabil, the other a bare date range for callers that
        /// have no PeriodoContabil.
        /// </summary>
        List<MovimentoContabil> MovimentosContabeisNoPeriodo(PeriodoContabil periodoContabil);
        List<MovimentoContabil> MovimentosContabeisNoPeriodo(DateTime dataInicial, DateTime dataFinal);
        List<HistoricoPadrao> HistoricoPadraoComMovimento();

        List<CentroCusto> CentrosDeCusto { get; set; }
        List<ContasModeloFinanceiro> ContasModeloFinanceiro { get; set; }
        /// <summary>
        /// Returns the same element type as RelatoriosFinanceirosPeriodoAnterior, so a call made
        /// with prior-period dates can fill that property.
        /// </summary>
        List<RelFinanceiroDocument> GetRelatoriosFinanceiros(DateTime dataInicial, DateTime dataFinal, int templateId, bool visao);
        List<RelFinanceiroDocument> RelatoriosFinanceirosPeriodoAnterior { get; set; }
        List<DemonstracaoDeResultadosPeriodo> DemonstracaoResultadoPeriodo { get; set; }
        List<RegistroDlpaDmpl> DemonstracaoResultadoDMPL { get; set; }
        List<FatoContabil> DemonstracaoResultadoDMPLFatos { get; set; }
        List<SociedadeEmContaDeParticipacao> SociedadeContaDeParticipacao { get; set; }
        List<Entidade> EntidadeSociedadeEmContaDeParticipacao { get; set; }
        /// <summary>
        /// Each K-suffixed member holds one consolidated-group register; K030 is a single object
        /// and the rest are lists.
        /// </summary>
        ConglomeradoEconomicoPeriodoK030 ConglomeradoEconomicoPeriodo { get; set; }
        List<ConglomeradoEconomicoEmpresaConsolidadaK100> EmpresasConsolidadasK100 { get; set; }
        List<ConglomeradoEconomicoEventoSocietarioK110> ConglomeradoEconomicoEventoSocietarioK110s { get; set; }
        List<ConglomeradoEconomicoEmpresaParticipanteK115> ConglomeradoEconomicoEmpresaParticipanteK115s { get; set; }
        List<ConglomeradoEconomicoPlanoDeContaK200> PlanosDeContasK200 { get; set; }
        List<ConglomeradoEconomicoMapeamentoPlanoDeContaK210> ConglomeradoEconomicoMapeamentoPlanoDeContaK210s { get; set; }
        List<ConglomeradoEconomicoSaldoContaK300> SaldoContasConsolidadasK300 { get; set; }
        List<ConglomeradoEconomicoEmpresaDetentoraK310> ConglomeradoEconomicoEmpresaDetentoraK310s { get; set; }
        List<ConglomeradoEconomicoEmpresaContraparteK315> ConglomeradoEconomicoEmpresaContraparteK315s { get; set; }
        List<DemonstracaoDeResultadosOutraInformacao> DemonstracaoDeResultadosOutrasInformacoes { get; set; }
        /// <summary>
        /// Answers for one PeriodoContabil, so code looping over PeriodosContabeis checks each
        /// period separately.
        /// </summary>
        bool ExisteEncerramento(PeriodoContabil periodoContabil);

        VersaoECDLayoutEnum CodigoLayoutEcd { get; set; }
        
        /// <summary>
        /// Takes no arguments and returns nothing, so anything it loads can reach callers only
        /// through side effects such as the store's own members.
        /// </summary>
        void LoadMovimento();
        /// <summary>
        /// This method and ObterPlanoDeContas return the same element type; only this one is
        /// bounded by a date range.
        /// </summary>
        List<PlanoContaComSaldo> PlanoDeContasComSaldo(DateTime periodoDataInicial, DateTime periodoDataFinal);
        List<PlanoContaComSaldo> ObterPlanoDeContas();
        List<PlanoContaComValorDaConta> ValorDosPlanoDeContasDeResultado(DateTime periodoDataInicial, DateTime periodoDataFinal);
        string ObterCNPJMatriz();
    }
}
