/*
 * Picks the integer code constant from Consts for a PIS or COFINS contribution, based on the CST,
 * the rate and the store's IndicadorIncidenciaTributaria. It also declares MovimentoContrib, the
 * flat per-line record that the extension methods filter and total. The PIS and COFINS methods
 * share one branch structure: CST "01" depends on both regime and rate, "02" and "03" depend only
 * on regime, and any other CST depends only on rate. The two methods differ only in the rate
 * literals. PIS compares against 1.65 and 0.65, and COFINS against 7.6 and 3.0. MovimentoContrib
 * holds no logic; the extension methods use its Entidade, Item, Computador, CFOP, CstPis,
 * CstCOFINS, ValorContabil, ValorIPI and ValorICMSSt.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes
{
    public static class EFDContribuicoesAuxiliar
    {
        /// <summary>
        /// CST must be non-null, because CST.Equals is an instance call. The comparison is exact
        /// and ordinal, so "1" does not match "01".
        /// </summary>
        public static int ObterCodigoContribuicaoSocialPIS(IContribStore contribStore, string CST, decimal aliq)
        {
            if (CST.Equals("01"))
            {
                // Decimal equality compares value, not scale, so 1.650M matches 1.65M, but 1.649M
                // does not and falls through to the later branches.
                if ((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo) && (aliq == 1.65M))
                {
                    return Consts.ContribuicaoNaoCumulativaAliquotaBasica;
                }
                else if ((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo) && (aliq == .65M))
                {
                    return Consts.ContribuicaoCumulativaApuradaAliquotaBasica;
                }
                else if ((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo) && (aliq == 1.65M))
                {
                    return Consts.ContribuicaoNaoCumulativaAliquotaBasica;
                }
                else
                {
                    // Fallback for every other CST "01" case, for example NaoCumulativo with rate
                    // 2.0, or Cumulativo with rate 1.65; all return the cumulative basic-rate
                    // code.
                    return Consts.ContribuicaoCumulativaApuradaAliquotaBasica;
                }
            }
            else if (CST.Equals("02"))
            {
                // The rate is ignored for CST "02". The non-cumulative code is chosen for
                // NaoCumulativo or when the enum converted through To<int>() equals 3; any other
                // regime gets the cumulative code.
                if (contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                    contribStore.IndicadorIncidenciaTributaria.To<int>() == 3)
                {
                    return Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas;
                }
                else
                {
                    return Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas;
                }
            }
            else if (CST.Equals("03"))
            {
                // CST "03" uses the same regime test as "02" and picks the per-unit-of-measure
                // code pair instead of the differentiated-rate pair.
                if (contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                    contribStore.IndicadorIncidenciaTributaria.To<int>() == 3)
                {
                    return Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto;
                }
                else
                {
                    return Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto;
                }
            }
            else
            {
                // Any CST other than "01", "02" or "03" ends here, and only the rate decides. A
                // rate of 0.65 gives ContribuicaoApuradaSubstituicaoTributaria, and every other
                // rate gives the ZonaFrancaManaus variant.
                if (aliq == .65M)
                {
                    return Consts.ContribuicaoApuradaSubstituicaoTributaria;
                }
                else
                {
                    return Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus;
                }
            }
        }

        /// <summary>
        /// Mirrors ObterCodigoContribuicaoSocialPIS branch for branch. Here 7.6 replaces 1.65, and
        /// 3.0 replaces 0.65.
        /// </summary>
        public static int ObterCodigoContribuicaoSocialCOFINS(IContribStore contribStore, string CST, decimal aliq)
        {
            if (CST.Equals("01"))
            {
                // 7.60M also matches, since decimal equality ignores trailing zeros.
                if ((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo) && (aliq == 7.6M))
                {
                    return Consts.ContribuicaoNaoCumulativaAliquotaBasica;
                }
                else if ((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo) && (aliq == 3.0M))
                {
                    // Cumulativo with a rate other than 3.0 still reaches the final else, which
                    // returns the same cumulative basic-rate code.
                    return Consts.ContribuicaoCumulativaApuradaAliquotaBasica;
                }
                else if ((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo) && (aliq == 7.6M))
                {
                    return Consts.ContribuicaoNaoCumulativaAliquotaBasica;
                }
                else
                {
                    return Consts.ContribuicaoCumulativaApuradaAliquotaBasica;
                }
            }
            else if (CST.Equals("02"))
            {
                // As in the PIS method, the rate plays no part for CST "02"; only the regime or
                // its integer value 3 matters.
                if (contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                    contribStore.IndicadorIncidenciaTributaria.To<int>() == 3)
                {
                    return Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas;
                }
                else
                {
                    return Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas;
                }
            }
            else if (CST.Equals("03"))
            {
                if (contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                    contribStore.IndicadorIncidenciaTributaria.To<int>() == 3)
                {
                    return Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto;
                }
                else
                {
                    return Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto;
                }
            }
            else
            {
                // For CSTs outside "01"–"03", rate 3.0 selects
                // ContribuicaoApuradaSubstituicaoTributaria, and any other rate selects the
                // ZonaFrancaManaus variant.
                if (aliq == 3.0M)
                {
                    return Consts.ContribuicaoApuradaSubstituicaoTributaria;
                }
                else
                {
                    return Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus;
                }
            }
        }
    }

    /// <summary>
    /// Mutable property bag for one movement line. Nothing here validates or links the fields, so
    /// callers must fill them consistently.
    /// </summary>
    public class MovimentoContrib
    {
        public decimal AliqPisValor { get; set; }
        public decimal AliqCofinsValor { get; set; }
        /// <summary>
        /// Separate from ValorICMSSt. CalculoReceita subtracts ValorICMSSt, not this field.
        /// </summary>
        public decimal ValorICMSSTDestacado { get; set; }
        public string CodIBGE { get; set; }
        /// <summary>
        /// Grouping key in SomenteAtividadesNaoSujeitas, compared there with BlocPCfops.EntityId.
        /// </summary>
        public int Entidade { get; set; }
        public string Model { get; set; }
        public string Situacao { get; set; }
        /// <summary>
        /// Matched together with CstCOFINS by SomenteComCst; a match on either one is enough.
        /// </summary>
        public string CstPis { get; set; }
        public string IndOper { get; set; }
        public string CstCOFINS { get; set; }
        public string CFOP { get; set; }
        public string AccountCode { get; set; }
        /// <summary>
        /// Starting value for CalculoReceita, which subtracts ValorIPI and ValorICMSSt from it.
        /// </summary>
        public decimal ValorContabil { get; set; }
        public int Serial { get; set; }
        public string DimensaoFiscal { get; set; }
        /// <summary>
        /// One half of the join key to the item lists in SomenteAtividadesSujeitas; Computador is
        /// the other half.
        /// </summary>
        public string Item { get; set; }
        public decimal ValorIPI { get; set; }
        public decimal ValorICMSSt { get; set; }
        public decimal BaseCOFINS { get; set; }
        public decimal ValorCOFINS { get; set; }
        public int ObjType { get; set; }
        public string ObservacaoComplementar { get; set; }
        public string Comments { get; set; }
        public decimal AliqCOFINS { get; set; }
        public decimal ValorPIS { get; set; }
        public decimal ValorCOFINSST { get; set; }
        public decimal ValorCOFINSIsentas { get; set; }
        public decimal ValorCOFINSOutras { get; set; }
        public decimal ValorPISST { get; set; }
        public string CstICMS { get; set; }
        public string CstIPI { get; set; }
        public decimal AliqPIS { get; set; }
        public decimal BasePIS { get; set; }
        public int ContribuicaoSocialApuradaId { get; set; }
        public int ReducaoZId { get; set; }
        public System.DateTime DocLanc { get; set; }
        public string CardCode { get; set; }
        public string SeriesStr { get; set; }
        public string SubStr { get; set; }
        public int DocEntry { get; set; }
        public System.DateTime DocDate { get; set; }
        public string IndEmit { get; set; }
        public string SerialPrefeitura { get; set; }
        public string ChaveNfe { get; set; }
        public int TipoPagamento { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorDescontoLinha { get; set; }
        public decimal ValorPISIsentas { get; set; }
        public decimal ValorPISOutras { get; set; }
        public decimal ValorPISRF { get; set; }
        public decimal ValorCOFINSRF { get; set; }
        public decimal ValorISSRF { get; set; }
        public decimal ValorIss { get; set; }
        public decimal BaseICMSSt { get; set; }
        public decimal ValorICMS { get; set; }
        public decimal BaseICMS { get; set; }
        public decimal ValorOutrasDA { get; set; }
        public decimal ValorSeguro { get; set; }
        public decimal ValorFrete { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal ValorMercadoria { get; set; }
        /// <summary>
        /// Separate from ValorIPI. CalculoReceita subtracts ValorIPI, not this field.
        /// </summary>
        public decimal ValorIPIDestacado { get; set; }
        public string Incoterms { get; set; }
        public System.DateTime DataEntradaSaida { get; set; }
        public decimal ValorICMSIsentas { get; set; }
        public decimal ValorICMSOutras { get; set; }
        public decimal Qtd { get; set; }
        public decimal ValorUnitario { get; set; }
        public string NumeroSerieEquipamento { get; set; }
        public string Utilizacao { get; set; }
        public int BaseDocEntry { get; set; }
        public int BaseObjType { get; set; }
        public int BaseLineNum { get; set; }
        public int LineNum { get; set; }
        public string UnitMsr { get; set; }
        public int BaseCalculoCreditoId { get; set; }
        public string NumeroDocumentoImportacao { get; set; }
        public string Cnpj { get; set; }
        public string CPF { get; set; }
        public decimal AliqICMS { get; set; }
        public decimal BaseIPI { get; set; }
        public decimal AliqIPI { get; set; }
        public decimal AliqICMSSt { get; set; }
        public int MovimentoFisico { get; set; }
        public string Descridao { get; set; }
        /// <summary>
        /// Must match the item's Computador as well as Item, or SomenteAtividadesSujeitas drops the
        /// movement.
        /// </summary>
        public string Computador { get; set; }
        public int Usuario { get; set; }
        public string IndNatFrete { get; set; }
        public int EnergConsCls { get; set; }
        public System.DateTime CompDate { get; set; }
        public string Participante { get; set; }
        public string CardName { get; set; }
        public string InscrEstadual { get; set; }
        public string OrigemIbge { get; set; }
        public string Estado { get; set; }
        public string Suframa { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Pais { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public int TipoCreditoId { get; set; }
        public bool DocConsumidorFinal { get; set; }
        public int TipoReceitaD600 { get; set; }
        public int IndicadorConsumidor { get; set; }
        public decimal ContabilMod21 { get; set; }
        public bool ComplImpostoValor { get; set; }
        public string Ncm { get; set; }
        public string CodigoNaturezaDaReceita { get; set; }
    }
}
