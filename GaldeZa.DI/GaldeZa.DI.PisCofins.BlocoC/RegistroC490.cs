/*
 * Writes C490 summary lines for one establishment and, under each, the PIS, COFINS and process
 * detail records built from that line's movements. The caller passes an Estabelecimento to the
 * two-argument Append, which stores it and runs the params overload. That overload pulls the
 * store's movements for the establishment, models 02 and 2D, and SomenteContribuicaoSocial, then
 * emits one C490 line per model. Right after each line, it hands that model's movements to every
 * child record from the constructor list, in list order. Each child keeps the list in a field
 * between its own two Append calls, then filters and groups it further.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC490 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private Sped.Models.Estabelecimento _estabelecimento;
        /// <summary>
        /// The same child instances also reach the base through AddRecords. This list is what
        /// Append walks after each C490 line, so its order is the order in which the child records
        /// are written.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;
        private readonly NumericoData _dataEmissaoInicial = new NumericoData("DT_REF_INI", true);
        private readonly NumericoData _dataEmissaoFinal = new NumericoData("DT_REF_FIN", true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        public RegistroC490(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C490")
        {
            _registroMovimentos = registroMovimentos;
            _storeContrib = storeContrib;
            AddFields();
            // ToList<IRegistro> builds a new list typed as IRegistro over the same child objects,
            // so both lists share the instances.
            AddRecords(registroMovimentos.ToList<IRegistro>());
        }

        private void AddFields()
        {
            AddField(_dataEmissaoInicial);
            AddField(_dataEmissaoFinal);
            AddField(_codigoModelo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Materialized once because the result is scanned three times: by Min, by Max and by
            // GroupBy.
            var movimentos = _storeContrib.Movimentos
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteModelos(modelos)
                .SomenteContribuicaoSocial()
                .ToList();

            // With no matching movements, neither the C490 line nor any child record is written
            // for this establishment.
            if (movimentos.IsEmpty())
                return;

            // The date range comes from the whole filtered set, not from each model. For example,
            // if model 02 movements fall on day 3 and 2D movements on day 20, both C490 lines
            // carry days 3 to 20.
            _dataEmissaoInicial.Value = movimentos.Min(c => c.DocLanc);
            _dataEmissaoFinal.Value = movimentos.Max(c => c.DocLanc);

            // One group per distinct Model; the anonymous key holds only that value.
            foreach (var grupoMovimentos in movimentos.GroupBy(c => new
            {
                c.Model
            }))
            {
                _codigoModelo.Value = grupoMovimentos.Key.Model;

                // The parent line is written before its children, so each child block follows the
                // C490 line it belongs to.
                AppendLine(stringBuilder);

                // One list per model group, handed unchanged to every child so they all read the
                // same movements.
                var movimentosFilhos = grupoMovimentos.ToList();
                foreach (var registroMovimento in _registroMovimentos)
                    registroMovimento.Append(stringBuilder, movimentosFilhos);
            }
        }

        public void Append(IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        /// <summary>
        /// Static, so it is initialized before any instance's Append runs. It supplies the model
        /// codes passed to SomenteModelos above.
        /// </summary>
        private static readonly string[] modelos = {"02", "2D"};
    }

    /// <summary>
    /// Receives one model's movements from RegistroC490. It writes one line per distinct Item,
    /// CstPis, Cfop, AccountCode and AliqPis after SomenteComMovimentoDetalhadoEcf and
    /// SomenteNaoCancelados.
    /// </summary>
    public class RegistroC491 : Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false);
        readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false);
        readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 8, false, false, 4);
        readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false);
        readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public RegistroC491() : base("C491")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_cstPis);
            AddField(_cfop);
            AddField(_valorItem);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_quantidadeBasePis);
            AddField(_quantidadeAliqPis);
            AddField(_valorPis);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only a match on all five key values merges movements. For example, three movements
            // with identical keys and ValorContabil 10, 20 and 30 yield a single line with VL_ITEM
            // 60. A different Cfop on one of them would split it into its own line.
            foreach (var itensGroupedMovimentos in _movimentos
                .SomenteComMovimentoDetalhadoEcf()
                .SomenteNaoCancelados()
                .GroupBy(c => new
                {
                    c.Item,
                    c.CstPis,
                    c.Cfop,
                    c.AccountCode,
                    c.AliqPis
                }))
            {
                _codigoItem.Value = itensGroupedMovimentos.Key.Item;
                _cstPis.Value = itensGroupedMovimentos.Key.CstPis;
                _cfop.Value = itensGroupedMovimentos.Key.Cfop;
                _valorItem.Value = itensGroupedMovimentos.Sum(c => c.ValorContabil);
                // The base sums BasePisSomada, whereas RegistroC481 sums BasePis.
                _valorBasePis.Value = itensGroupedMovimentos.Sum(c => c.BasePisSomada);
                _aliqPis.Value = itensGroupedMovimentos.Key.AliqPis;
                // Reassigned to null on every group because the field objects persist across
                // lines.
                _quantidadeBasePis.Value = null;
                _quantidadeAliqPis.Value = null;
                _valorPis.Value = itensGroupedMovimentos.Sum(c => c.ValorPis);
                _codigoContaContabil.Value = itensGroupedMovimentos.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// IRegistroMovimentoFilho entry point that RegistroC490 calls once per model group. The
        /// list is kept in _movimentos because the params overload reads it from there.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }

    /// <summary>
    /// Mirrors RegistroC491 for COFINS. It uses the same filters and grouping with CstCofins and
    /// AliqCofins in place of the PIS keys.
    /// </summary>
    public class RegistroC495 : Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false);
        readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false);
        readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        readonly Numerico _quantidadeAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 8, false, false, 4);
        readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false);
        readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public RegistroC495() : base("C495")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_cstCofins);
            AddField(_cfop);
            AddField(_valorItem);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_quantidadeAliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var itensGroupedMovimentos in _movimentos
                .SomenteComMovimentoDetalhadoEcf()
                .SomenteNaoCancelados()
                .GroupBy(c => new
                {
                    c.Item,
                    c.CstCofins,
                    c.Cfop,
                    c.AccountCode,
                    c.AliqCofins
                }))
            {
                _codigoItem.Value = itensGroupedMovimentos.Key.Item;
                _cstCofins.Value = itensGroupedMovimentos.Key.CstCofins;
                _cfop.Value = itensGroupedMovimentos.Key.Cfop;
                _valorItem.Value = itensGroupedMovimentos.Sum(c => c.ValorContabil);
                // Unlike RegistroC491, this sums the plain BaseCofins value rather than a
                // summed-base property.
                _valorBaseCofins.Value = itensGroupedMovimentos.Sum(c => c.BaseCofins);
                _aliqCofins.Value = itensGroupedMovimentos.Key.AliqCofins;
                _quantidadeBaseCofins.Value = null;
                _quantidadeAliqCofins.Value = null;
                _valorCofins.Value = itensGroupedMovimentos.Sum(c => c.ValorCofins);
                _codigoContaContabil.Value = itensGroupedMovimentos.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Same contract as RegistroC491: store the model group's list, then run the params
        /// overload that reads it.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }

    /// <summary>
    /// Receives the same per-model movement list as its siblings and registers the NUM_PROC and
    /// IND_PROC fields.
    /// </summary>
    public class RegistroC499 : Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroC499() : base("C499")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Called by RegistroC490 with one model group's movements, which are stored before the
        /// params overload runs.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
