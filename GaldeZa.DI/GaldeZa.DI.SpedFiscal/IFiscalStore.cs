/*
 * Declares the tax-book data-source contract and the register-writing interfaces that build on it.
 * IFiscalStore exposes the entity, the period dates, and the profile, activity and layout choices.
 * It also has one boolean per optional block or register, settable lists for each record family,
 * and a few query methods over a single Movimento or export declaration. The register interfaces
 * follow one pattern: a parent holds a list of child registers, and each child appends its text to
 * an IStringBuilder from the data it is handed. The remaining enums and the VersaoLayout constants
 * fix the numeric codes these members carry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.BatchNumbers;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.PaymentMethods;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.Resumos;
using ProcessoReferenciado = GaldeZa.DI.ProcessosReferenciado.ProcessoReferenciado;
using GaldeZa.DI.Apuracao;
using GaldeZa.Dominio;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoGImport;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using Item = GaldeZa.DI.Sped.Item;
using SpedFiscal1300 = GaldeZa.DI.SpedFiscal.SpedFiscal1300;
using SpedFiscal1350 = GaldeZa.DI.SpedFiscal.SpedFiscal1350;
using GaldeZa.DI.SpedFiscal.SpedFiscal1390;
using SpedFiscal1700 = GaldeZa.DI.SpedFiscal.SpedFiscal1700;
using SpedFiscalGIAF = GaldeZa.DI.SpedFiscal.SpedFiscalGIAF;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using ApuracaoPeriodoResumo = GaldeZa.DI.Apuracao.ApuracaoPeriodoResumo;
using GaldeZa.DI.Script.SpedFiscal;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// IndustriaOrEquiparavel is an alias of IndustrialEquiparadoIndustrial; both are 0, so either
    /// name matches the same value and 0 is also the default. Outros is 1.
    /// </summary>
    public enum AtividadeSpedFiscalEnum
    {
        IndustrialEquiparadoIndustrial = 0,
        IndustriaOrEquiparavel = IndustrialEquiparadoIndustrial,
        Outros = 1
    }


    public interface IFiscalStore
    {
        /// <summary>
        /// EntidadeId sits beside the Entidade object declared further down, and nothing in the
        /// interface keeps the two consistent.
        /// </summary>
        int EntidadeId { get; set; }
        /// <summary>
        /// DataInicio and DataFinal are set independently; no member here makes sure DataInicio is
        /// not after DataFinal.
        /// </summary>
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        string ChaveAutenticacaoConvenio115 { get; set; }
        FinalidadeSpedFiscalEnum Finalidade { get; set; }
        PerfilSpedFiscalEnum PerfilSpedFiscalEnum { get; set; }
        AtividadeSpedFiscalEnum AtividadeSpedFiscalEnum { get; set; }        
        VersaoLayoutEnum VersaoLayoutEnum { get; set; }
        IndicadorLeiauteRegistroK010Enum IndicadorLeiauteRegistroK010Enum { get; set; }
        /// <summary>
        /// Holds the same Movimento type that ObterLotesMovimento, ObterPrecoListaEntidade and
        /// AppendRegistroE consume.
        /// </summary>
        List<Movimento> Movimentos { get; set; }
        List<MovimentoCartao> MovimentoCartao { get; set; }
        List<GaldeZa.DI.CartoesDeCredito.CartoesCredito> CartaoCredito { get; set; }
        List<GaldeZa.DI.CartoesDeCredito.CartoesCreditoModalidade> CartoesCreditoModalidade { get; set; }
        List<Participante> Participantes { get; set; }
        Estabelecimento Estabelecimento { get; set; }        
        IList<Contabilista> Contabilistas { get; set; }
        List<Unidade> Unidades { get; set; }
        /// <summary>
        /// Keyed by string, with each entry holding a list of converted units. The indexer throws
        /// KeyNotFoundException for a missing key, while TryGetValue returns false instead.
        /// </summary>
        Dictionary<string, List<UnidadeConvertida>> UnidadesConvertidasPorItem { get; set; }        
        List<Item> ItemsDoBlocoK { get; set; }        
        List<Item> ItensServico { get; set; }        
        List<ReducaoZ> ReducoesZ { get; set; }
        List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        List<MovEcfItem> ItensDaReducao { get; set; }
        List<MovEcfImposto> ImpostosDaReducao { get; set; }
        List<CiapEncerramento> CiapEncerramentos { get; set; }
        List<CiapEncerramentoDetalhe> CiapEncerramentosDetalhe { get; set; }
        List<CiapEncerramentoG126> CiapEncerramentosG126 { get; set; }
        List<CiapBem> CiapBens { get; set; }
        List<CiapBemMov> CiapBensMov { get; set; }
        /// <summary>
        /// The plain and Adicional inventories are parallel pairs of a header list and an item
        /// list, and each pair has its own id property among the flags below.
        /// </summary>
        List<InventarioFiscalItem> InventarioItens { get; set; }
        List<InventarioFiscal> Inventario { get; set; }
        List<InventarioFiscalItem> InventarioAdicionalItens { get; set; }
        List<InventarioFiscal> InventarioAdicional { get; set; }
        List<Imposto> Impostos { get; set; }
        List<ApuracaoPeriodo> ApuracaoPeriodos { get; set; }
        /// <summary>
        /// ICMS and IPI each have a single summary object, while ICMS-ST, DIFAL and FCP use lists
        /// and so can hold several summaries.
        /// </summary>
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }        
        ApuracaoPeriodoResumo ResumoApuracaoIpi { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoDifal { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoFcp { get; set; }
        /// <summary>
        /// Each Detalhe list matches the summary of the same tax above by name only; the types do
        /// not link them.
        /// </summary>
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIpiDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoDifalDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoFcpDetalhe { get; set; }
        List<ApuracaoPeriodoInfAdicional> ResumoApuracaoIcmsInfAdicional { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoSubApuracao { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoSubApuracaoDetalhe { get; set; }
        List<ApuracaoPeriodoInfAdicional> ResumoApuracaoSubIcmsInfAdicional { get; set; }
        List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }
        /// <summary>
        /// A two-level lookup over the same movement type as AjusteDaApuracaoMov: first a string
        /// key, then groups that each carry their own string key.
        /// </summary>
        Dictionary<string, IEnumerable<IGrouping<string, AjusteApuracaoMovimento>>> AjusteDaApuracaoMovAgrupado { get; set; }        
        /// <summary>
        /// Holds one AjusteApuracao per string key, so two adjustments with the same key cannot
        /// both be stored.
        /// </summary>
        Dictionary<string, AjusteApuracao> AjusteDaApuracaoAgrupado { get; set; }        
        List<AjusteApuracao> AjusteDaApuracao { get; set; }
        List<AjusteApuracaoSFDIPI> AjusteApuracaoSfdipis { get; set; }                
        List<ApuracaoPeriodoSt> ApuracaoPeriodoSts { get; set; }
        List<ApuracaoPeriodoStUf> ApuracaoPeriodoStUfs { get; set; }
        List<AlteracaoItemPeriodo> AlteracaoItemPeriodoList { get; set; }
        /// <summary>
        /// NaturezasOperacoes and PlanoContas are typed as IEnumerable. If a deferred LINQ query is
        /// assigned to them, every enumeration runs that query again.
        /// </summary>
        IEnumerable<Natureza> NaturezasOperacoes { get; set; }
        List<InformacaoComplementar> InformacoesComplementares { get; set; }
        List<InformacaoLancamentoFiscal> InformacoesLancamentoFiscais { get; set; }
        IEnumerable<PlanoConta> PlanoContas { get; set; }
        List<CentroCusto> CentroCustos { get; set; }
        bool LevarCompetenciasAnterioresNoRegistroG130 { get; set; }
        List<BlocoGMovimento> BlocoGMovimentos { get; set; }
        BlocoGPeriodo BlocoGPeriodo { get; set; }        
        List<SpedFiscal1200> SpedFiscal1200S { get; set; }
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }        
        List<DeclaracaoExportacaoDocumento> Declaracoes { get; set; }
        List<DeclaracaoExportacaoDocumentoItemChave> DeclaracoesItemChave { get; set; }
        List<DocumentosInutilizadosPorFaixa> DocumentosInutilizados { get; set; }
        List<BacenCountry> PaisesDoBacen { get; set; }
        List<DocumentoReferenciadoDoSap> DocumentosReferenciados { get; set; }
        List<DocumentoReferenciadoDoSap> CuponsFiscaisEletronicosReferenciados { get; set; }
        List<ProcessoReferenciado> ProcessoReferenciados { get; set; }
        List<GaldeZa.DI.GNRE.MovGNRE> MovGnres { get; set; }
        List<Municipio> Municipios { get; set; }
        List<AlteracaoParticipantePeriodo> AlteracaoParticipantePeriodoList { get; set; }
        IList<Ressarcimento> Ressarcimentos { get; set; }
        IList<Ressarcimento> RessarcimentosRestituicaoICMSSTSaidas { get; set; }
        IList<RessarcimentoEntradas> RessarcimentosRestituicaoICMSSTEntradas { get; set; }
        List<PaymentMethod> PaymentMethods { get; set; }
        BlocoKPeriodo BlocoKPeriodo { get; set; }
        List<ControleDeProducaoDeUsina> ControleDeProducaoDeUsinas { get; set; }
        List<SpedFiscal1700.DocumentosFiscaisUtilizados1700> DocumentosFiscaisUtilizados1700s { get; set; }
        List<SpedFiscalGIAF.SpedFiscal1960> SpedFiscal1960List { get; set; }
        List<SpedFiscalGIAF.SpedFiscal1970> SpedFiscal1970List { get; set; }
        List<SpedFiscalGIAF.SpedFiscal1980> SpedFiscal1980List { get; set; }
        List<GaldeZa.DI.SpedFiscal.Dominio.Bloco1.SpedFiscal1601> Registros1601 { get; set; }        
        List<ValoresAgregados> ValoresAgregados { get; set; }
        List<DocumentoDoCiap> MovimentosG130 { get; set; }
        
        /// <summary>
        /// One switch per optional block or register; the interface only carries them, and any
        /// effect comes from code that reads them by name.
        /// </summary>
        bool BlocoB { get; set; }
        bool BlocoH { get; set; }
        bool BlocoG { get; set; }
        bool BlocoK { get; set; }
        bool BlocoKDecretoMG { get; set; }
        bool Registro1100 { get; set; }
        bool Registro1200 { get; set; }
        bool Registro1250 { get; set; }
        bool Registro1300 { get; set; }
        bool Registro1390 { get; set; }
        bool Registro1400 { get; set; }
        bool Registro1500 { get; set; }
        bool Registro1600 { get; set; }
        bool Registro1700 { get; set; }
        bool Registro1800 { get; set; }
        bool RegistroC113 { get; set; }
        bool RegistroC116 { get; set; }
        bool RegistroC170 { get; set; }
        bool RegistroC176 { get; set; }
        bool RegistroC180C185 { get; set; }
        bool RegistroC177 { get; set; }
        /// <summary>
        /// Integer ids placed among the flags; by name they pair with Inventario and
        /// InventarioAdicional.
        /// </summary>
        int InventarioId { get; set; }
        int InventarioAdicionalId { get; set; }
        bool GerarRegistrosGIAF { get; set; }
        bool GerarRegistro173 { get; set; }
        bool GerarRegistro0221 { get; set; }
        
        bool GerarCodigoParticipanteD700AP { get; set; }

        bool ConsiderarDocumentosInutilizadosPorFaixa { get; set; }
        List<BrazilFuelIndexer> CodigoProdutoTabelaAnps { get; set; }
        List<SpedFiscal1300.MovDiariaDeCombustiveis1300> MovDiariaDeCombustiveis1300S { get; set; }
        List<SpedFiscal1350.Bomba1350> Bomba1350S { get; set; }
        Entidade Entidade { get; set; }
        SpedFiscalSetting SpedFiscalSetting { get; set; }

        /// <summary>
        /// Returns nothing, so anything it loads can surface only through side effects such as the
        /// store's list properties.
        /// </summary>
        void LoadMoviment();
        /// <summary>
        /// Prices are keyed by string. Indexing a missing key throws KeyNotFoundException, so
        /// lookups need TryGetValue or ContainsKey.
        /// </summary>
        Dictionary<string, decimal> LoadPrecosListaH010();
        bool IsIndustria();
        /// <summary>
        /// This and ObterPrecoListaEntidade work on one Movimento at a time, so covering Movimentos
        /// takes one call per movement.
        /// </summary>
        List<BatchNumberTrans> ObterLotesMovimento(Movimento movimento);
        decimal ObterPrecoListaEntidade(Movimento movimento);
        /// <summary>
        /// This one is a list, while MovimentoAjusteICMSSTRegimeEspecial is a single
        /// MovimentoAjusteVinculado, the same type as the elements of MovimentosAjustesVinculados.
        /// </summary>
        List<AjusteApuracaoMovimento> AJustesRegimeEspecialICMSST { get; set; }
        MovimentoAjusteVinculado MovimentoAjusteICMSSTRegimeEspecial { get; set; }
        /// <summary>
        /// Takes both the declaration and one of its item keys, so the returned date can depend on
        /// the item as well as on the declaration.
        /// </summary>
        DateTime ObterDataDocumento(DeclaracaoExportacaoDocumento declaracao, DeclaracaoExportacaoDocumentoItemChave declaracaoExportacaoItem);
        List<MovimentoAjusteVinculado> MovimentosAjustesVinculados { get; set; }
        List<UtilizacaoProcesso> UtilizacoesProcessos { get; set; }
        List<ItemComercializadoEstrutura> ItensComercializadosEstrutura { get; set; }

    }

    /// <summary>
    /// Registro da aba 7 do Ciap, Na planilha existe tbm o registro da aba 3.
    /// </summary>
    public interface IRegistroPaiCiap:IRegistro
    {
        /// <summary>
        /// Children are typed as IRegistroFilhoCiap, so a parent can hold any mix of child register
        /// types and call Append on each one.
        /// </summary>
        List<IRegistroFilhoCiap> RegistroFilhos { get; set; }
    }

    /// <summary>
    /// Registro da aba 4 do Ciap
    /// </summary>
    public interface IRegistroFilhoCiap:IRegistro
    {
        /// <summary>
        /// Writes into the shared IStringBuilder instead of returning text, so output order follows
        /// the order of the Append calls.
        /// </summary>
        void Append(IStringBuilder stringBuilder, List<BlocoGMovimento> movimentos);
    }

    public interface IRegistroParcelaFilho : IRegistro
    {
        /// <summary>
        /// Same append shape as the CIAP child, but it is fed Installment values instead of
        /// BlocoGMovimento.
        /// </summary>
        void Append(IStringBuilder stringBuilder, List<Installment> movimentos);
    }

    /// <summary>
    /// Registro E filho 
    /// </summary>
    public interface IRegistroMovimentoRegistroEFilho: IRegistro
    {
        /// <summary>
        /// Takes a state string alongside the movements, so one child instance can be appended
        /// several times with different states.
        /// </summary>
        void AppendRegistroE(IStringBuilder stringBuilder, List<Movimento> movimentos, string estado);
    }

    /// <summary>
    /// Registro E pai
    /// </summary>
    public interface IRegistroMovimetoRegistroEPai: IRegistro
    {
        /// <summary>
        /// Typed as IList rather than List, so any IList can be assigned, including an array; an
        /// array then throws NotSupportedException on Add.
        /// </summary>
        IList<IRegistroMovimentoRegistroEFilho> RegistroFilhos { get; set; }        
    }

    /// <summary>
    /// Values run 0 to 2, and leiautesimplificado, at 0, is also the default.
    /// </summary>
    public enum IndicadorLeiauteRegistroK010Enum
    {
        leiautesimplificado = 0,
        leiautecompleto = 1,
        leiauteregistrosaldoestoque = 2
    }

    /// <summary>
    /// Codes start at 1, so the default 0 names no motive.
    /// </summary>
    public enum MotivoInventarioEnum
    {
        FinalPeriodo = 1,
        MudancaTributacao = 2,
        BaixaCadastral = 3,
        RegimePagamento = 4,
        DeterminaFisco = 5,
        controleMercadoriaST = 6
    }

    /// <summary>
    /// DE acordo com a tabela 4.1.1 Guia partica do sped fiscal
    /// </summary>
    public enum PerfilSpedFiscalEnum
    {
        /// <summary>
        /// nenhum is 3, not 0, so an unassigned profile reads as perfilA.
        /// </summary>
        perfilA = 0,
        perfilB = 1,
        perfilC = 2,
        nenhum = 3
    }

    /// <summary>
    /// C113 is 0, so it is what an unset field yields. The trailing comma is allowed and adds no
    /// member.
    /// </summary>
    public enum RegistroParaConsultaDeDocumentoReferenciadoEnum
    {
        C113 = 0,
        C116 = 1,
    }

    /// <summary>
    /// Numbering starts at Layout2, so 0 and 1 are undefined and the default 0 matches no layout.
    /// </summary>
    public enum VersaoLayoutEnum
    {
        Layout2 = 2,
        Layout3 = 3,
        Layout4 = 4,
        Layout5 = 5,
        Layout6 = 6,
        Layout7 = 7,
        Layout8 = 8,
        Layout9 = 9,
        Layout10 = 10,
        Layout11 = 11,
        Layout12 = 12,
        Layout13 = 13,
        Layout14 = 14,
        Layout15 = 15,
        Layout16 = 16,
        Layout17 = 17,
        Layout18 = 18,
        Layout19 = 19,
        Layout20 = 20,
        /// <summary>
        /// Each alias equals a LayoutN member; for example _014, v_014, Versao14 and Versao_3_0_14
        /// are all 14. They compare equal with ==, and ToString on such a value may return any of
        /// the names.
        /// </summary>
        V012 = Layout12,
        Versao13 = Layout13,
        Versao14 = Layout14,
        _014 = Layout14,
        Versao_3_0_14 = Layout14,
        Versao16 = Layout16,
        V017 = Layout17,
        v_014 = Layout14,
        v017 = Layout17,
        v_017 = Layout17,
        _018 = Layout18,
    }

    /// <summary>As versões do leiaute pelos nomes que os registros usam (013 vale de 2019, 017 de 2023).</summary>
    public static class VersaoLayout
    {
        /// <summary>
        /// Being const, these can serve as case labels and attribute arguments. VersaoLayout17 and
        /// v100_2023 are both Layout17 and cannot be told apart at run time.
        /// </summary>
        public const VersaoLayoutEnum Sped_11 = VersaoLayoutEnum.Layout11;
        public const VersaoLayoutEnum v100_2019 = VersaoLayoutEnum.Layout13;
        public const VersaoLayoutEnum VersaoLayout17 = VersaoLayoutEnum.Layout17;
        public const VersaoLayoutEnum v100_2023 = VersaoLayoutEnum.Layout17;
    }
}
