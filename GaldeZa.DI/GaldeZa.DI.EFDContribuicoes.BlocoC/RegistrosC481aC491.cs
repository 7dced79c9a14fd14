/*
 * Writes the C481, C485, C489, C490 and C491 record lines of an EFD-Contribuições block C from
 * movements held in an IContribStore. Each class registers its field objects once, at
 * construction, then in Append fills them from grouped movements and calls AppendLine once per
 * group, so the fields act as shared state that is overwritten on every pass. C481 and C485 read
 * non-cancelled model "2D" movements of one ReducaoZ taken from the parent keys. C490 reads one
 * establishment's movements, writes one line per model and hands that model's movement list to
 * each record in Registros. C491 reads movements from its keys, and both C481 and C491 can report
 * each group to the store as an apuração base.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.EFDContribuicoes;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    /// <summary>
    /// One C481 line per distinct combination of PIS CST, PIS rate, item and account code among the
    /// selected movements.
    /// </summary>
    public class RegistroC481 : Registro
    {
        /// <summary>
        /// Supplies the movements and, when its indicator flag is set, receives each group through
        /// ConsiderarBaseApuracao.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 4);
        private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public RegistroC481(IContribStore storeContrib) : base("C481")
        {
            this._storeContrib = storeContrib;
            this.AddFields();
        }

        /// <summary>
        /// Fields are registered once, in this order; keep it in step with the record layout when
        /// adding or moving a field.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_cstPis);
            this.AddField(_valorItem);
            this.AddField(_valorBasePis);
            this.AddField(_aliqPis);
            this.AddField(_quantidadeBasePis);
            this.AddField(_quantidadeAliqPis);
            this.AddField(_valorPis);
            this.AddField(_codigoItem);
            this.AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first ReducaoZ among the parent keys decides which reduction's movements are
            // read.
            ReducaoZ chaveReducaoZ = chaveRegistroSuperior.PrimeiroReducaoZ();

            // The filters build an IQueryable, so no movement is read until the grouping below is
            // enumerated.
            IQueryable<MovimentoContrib> movimentos =
                _storeContrib.Movimentos
                    .SomenteReducaoZ(chaveReducaoZ)
                    .SomenteModelos("2D")
                    .SomenteNaoCancelados()
                    .SomenteContribuicaoSocial();

            // The anonymous key compares all four members, so movements differing only in other
            // data merge into one line; for example, two movements of the same item, CST, rate and
            // account with ValorContabil 10 and 15 give one line with VL_ITEM 25.
            var movimentosAgrupadosPorPis =
                    movimentos
                        .GroupBy(c => new { c.CstPis, AliqPis = c.AliqPIS, c.Item, c.AccountCode });

            foreach (var movimentoAgrupadoPorPis in movimentosAgrupadosPorPis)
            {
                // Every field is assigned on every pass, because the field objects persist between
                // groups and an unassigned one would still hold the previous group's value.
                _cstPis.Value = movimentoAgrupadoPorPis.Key.CstPis;
                _valorItem.Value = movimentoAgrupadoPorPis.Sum(v => v.ValorContabil);
                _aliqPis.Value = movimentoAgrupadoPorPis.Key.AliqPis;
                // The quantity-based base and rate are always cleared, so the line carries only
                // the value-based base and rate.
                _quantidadeAliqPis.Value = null;
                _quantidadeBasePis.Value = null;
                _valorBasePis.Value = movimentoAgrupadoPorPis.Sum(v => v.BasePIS);
                _valorPis.Value = movimentoAgrupadoPorPis.Sum(v => v.ValorPIS);
                _codigoItem.Value = movimentoAgrupadoPorPis.Key.Item;
                _codigoContaContabil.Value = movimentoAgrupadoPorPis.Key.AccountCode;

                // Only when the store's flag is true, the store turns the group into a single
                // movement and records it as a base under the "C481" code; the line is written
                // either way.
                if (_storeContrib.IndicadorEscruturacaoC010EhIndivisualizado_2_C100_C170_C400)
                {
                    var movimento = _storeContrib.ObterMovimentoDeAgrupamento(movimentoAgrupadoPorPis);
                    _storeContrib.ConsiderarBaseApuracao(movimento, "C481");
                }

                // One line per group; with no matching movements nothing is written.
                this.AppendLine(stringBuilder);
            }
        }
    }

    /// <summary>
    /// Mirrors C481 for COFINS: the same filters and grouping shape, keyed on COFINS CST and rate,
    /// but without reporting any base to the store.
    /// </summary>
    public class RegistroC485 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 4);
        private readonly Numerico _quantidadeAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public RegistroC485(IContribStore storeContrib) : base("C485")
        {
            this._storeContrib = storeContrib;
            this.AddFields();
        }

        private void AddFields()
        {
            this.AddField(_cstCofins);
            this.AddField(_valorItem);
            this.AddField(_valorBaseCofins);
            this.AddField(_aliqCofins);
            this.AddField(_quantidadeBaseCofins);
            this.AddField(_quantidadeAliqCofins);
            this.AddField(_valorCofins);
            this.AddField(_codigoItem);
            this.AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            ReducaoZ chaveReducaoZ = chaveRegistroSuperior.PrimeiroReducaoZ();

            IQueryable<MovimentoContrib> movimentos =
                _storeContrib.Movimentos
                    .SomenteReducaoZ(chaveReducaoZ)
                    .SomenteNaoCancelados()
                    .SomenteContribuicaoSocial()
                    .SomenteModelos("2D");

            var movimentosAgrupadosPorCofins = movimentos.GroupBy(
                                c => new { CstCofins = c.CstCOFINS, AliqCofins = c.AliqCOFINS, c.Item, c.AccountCode });

            // As in C481, every field is reassigned per group because the field objects are reused
            // between lines.
            foreach (var movimentoAgrupadoPorCofins in movimentosAgrupadosPorCofins)
            {
                _cstCofins.Value = movimentoAgrupadoPorCofins.Key.CstCofins;
                _valorItem.Value = movimentoAgrupadoPorCofins.Sum(v => v.ValorContabil);
                _aliqCofins.Value = movimentoAgrupadoPorCofins.Key.AliqCofins;
                _quantidadeAliqCofins.Value = null;
                _quantidadeBaseCofins.Value = null;
                _valorBaseCofins.Value = movimentoAgrupadoPorCofins.Sum(v => v.BaseCOFINS);
                _valorCofins.Value = movimentoAgrupadoPorCofins.Sum(v => v.ValorCOFINS);
                _codigoItem.Value = movimentoAgrupadoPorCofins.Key.Item;
                _codigoContaContabil.Value = movimentoAgrupadoPorCofins.Key.AccountCode;
                this.AppendLine(stringBuilder);
            }
        }
    }

    /// <summary>
    /// Declares the process number and origin fields, but Append writes nothing, so no C489 line is
    /// produced whatever keys are passed.
    /// </summary>
    public class RegistroC489 : Registro
    {
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroC489() : base("C489")
        {
            this.AddFields();
        }

        private void AddFields()
        {
            this.AddField(_numeroProcesso);
            this.AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }

    /// <summary>
    /// Parent record: one C490 line per document model, each followed by its child records fed with
    /// that model's movements.
    /// </summary>
    public class RegistroC490 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoData _dataEmissaoInicial = new NumericoData("DT_REF_INI", true);
        private readonly NumericoData _dataEmissaoFinal = new NumericoData("DT_REF_FIN", true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);

        public RegistroC490(IContribStore storeContrib) : base("C490")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_dataEmissaoInicial);
            this.AddField(_dataEmissaoFinal);
            this.AddField(_codigoModelo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first Estabelecimento among the parent keys selects the movements; unlike C481,
            // cancelled movements are not filtered out here.
            Estabelecimento chaveEstabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            IQueryable<MovimentoContrib> movimentos = _storeContrib.Movimentos
                .SomenteEstabelecimento(chaveEstabelecimento)
                .SomenteModelos(Modelos)
                .SomenteContribuicaoSocial();

            // Returning early writes neither C490 lines nor children when the establishment has no
            // movement of models "02" or "2D", and keeps Min and Max from running on an empty set.
            if (!movimentos.Any())
                return;

            // The date range is computed once over both models together, so every C490 line from
            // one call carries the same dates; movements of "02" from the 1st to the 10th and "2D"
            // from the 5th to the 20th give both lines the 1st to the 20th.
            _dataEmissaoInicial.Value = movimentos.Min(c => c.DocLanc);
            _dataEmissaoFinal.Value = movimentos.Max(c => c.DocLanc);

            // Grouping by model alone yields at most two groups, one per code in Modelos.
            var movimentosAgrupadosPorModelo = movimentos.GroupBy(c => new {c.Model});

            foreach (var movimentosAgrupadoPorModelo in movimentosAgrupadosPorModelo)
            {
                _codigoModelo.Value = movimentosAgrupadoPorModelo.Key.Model;

                // The parent line is written before its children, so each model's line is directly
                // followed by that model's child lines.
                this.AppendLine(stringBuilder);

                // The group is materialised once so every child record receives the same in-memory
                // list instead of running the query again.
                var mm = movimentosAgrupadoPorModelo.ToList();

                foreach (var registro in Registros)
                    registro.Append(stringBuilder, mm);
            }
        }

        /// <summary>
        /// Model codes whose movements this record and its children cover.
        /// </summary>
        private static readonly string[] Modelos = {"02", "2D"};
    }

    /// <summary>
    /// One C491 line per distinct item, PIS CST, CFOP, account code and PIS rate among the
    /// movements passed as keys.
    /// </summary>
    public class RegistroC491 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        /// <summary>
        /// Unlike C481, the quantity base is declared with three decimals and the quantity rate
        /// with width 8.
        /// </summary>
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public RegistroC491(IContribStore contribStore) : base("C491")
        {
            this._storeContrib = contribStore;
            this.AddFields();
        }

        private void AddFields()
        {
            this.AddField(_codigoItem);
            this.AddField(_cstPis);
            this.AddField(_cfop);
            this.AddField(_valorItem);
            this.AddField(_valorBasePis);
            this.AddField(_aliqPis);
            this.AddField(_quantidadeBasePis);
            this.AddField(_quantidadeAliqPis);
            this.AddField(_valorPis);
            this.AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent keys are converted to movements and reduced to those with detailed ECF
            // movement; no ReducaoZ or cancellation filter is applied here.
            var movimentos =
                chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs()
                    .SomenteComMovimentoDetalhadoEcf();

            // CFOP is part of the key, so the same item, CST and rate under two CFOPs produces two
            // lines.
            var movimentoAgrupamentos =
                movimentos
                    .GroupBy(c => new { c.Item, c.CstPis, Cfop = c.CFOP, c.AccountCode, AliqPis = c.AliqPIS });

            foreach (var movimentoAgrupamento in movimentoAgrupamentos)
            {
                _codigoItem.Value = movimentoAgrupamento.Key.Item;
                _cstPis.Value = movimentoAgrupamento.Key.CstPis;
                _cfop.Value = movimentoAgrupamento.Key.Cfop;
                _valorItem.Value = movimentoAgrupamento.Sum(c => c.ValorContabil);
                // The base comes from BasePisSomada per movement rather than the BasePIS property
                // summed by C481.
                _valorBasePis.Value = movimentoAgrupamento.Sum(c => c.BasePisSomada());
                _aliqPis.Value = movimentoAgrupamento.Key.AliqPis;
                _quantidadeBasePis.Value = null;
                _quantidadeAliqPis.Value = null;
                _valorPis.Value = movimentoAgrupamento.Sum(c => c.ValorPIS);
                _codigoContaContabil.Value = movimentoAgrupamento.Key.AccountCode;

                // Gated by a different store flag from C481's, and recorded under the "C491" code.
                if (_storeContrib.IndicadorEscruturacaoC010EhConcolidado_1_C180_C190_C490)
                {
                    var movimento = _storeContrib.ObterMovimentoDeAgrupamento(movimentoAgrupamento);
                    _storeContrib.ConsiderarBaseApuracao(movimento, "C491");
                }

                this.AppendLine(stringBuilder);
            }
        }
    }
}
