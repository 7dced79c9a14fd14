/*
 * Builds the PIS and COFINS detail lines for one ReducaoZ, plus the process-reference record for
 * an ECF equipment. For C481 and C485, the caller passes a ReducaoZ to the two-argument Append,
 * which stores it in a field and then runs the params overload. That overload narrows the store's
 * movements with SomenteReducaoZ, SomenteModelos("2D"), SomenteNaoCancelados and
 * SomenteContribuicaoSocial. It then groups them and writes one line per group with summed
 * amounts. The stored object is the only link between the two calls, so calling the params
 * overload directly reuses whatever was stored last.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC481 : Registro, IRegistroReducaoZ
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set only by the two-argument Append and read by the params overload. It stays null until
        /// the first such call, and later direct calls reuse the last value.
        /// </summary>
        private ReducaoZ _reducaoZ;

        private readonly NumericoCodigoIdentificacao _cstPis =
            new NumericoCodigoIdentificacao("CST_PIS", 2, true);

        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);

        private readonly Numerico _quantidadeBasePis =
            new Numerico("QUANT_BC_PIS", 19, false, false, 4);

        private readonly Numerico _quantidadeAliqPis =
            new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);

        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public RegistroC481(IContribStore storeContrib) : base("C481")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        /// <summary>
        /// The base record receives the fields in this order. RegistroC485 registers its COFINS
        /// counterparts in the same sequence.
        /// </summary>
        private void AddFields()
        {
            AddField(_cstPis);
            AddField(_valorItem);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_quantidadeBasePis);
            AddField(_quantidadeAliqPis);
            AddField(_valorPis);
            AddField(_codigoItem);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Movements sharing CstPis, AliqPis, Item and AccountCode collapse into one line, and
            // every amount field is summed over that group. For example, two movements with the
            // same key, ValorContabil 100 and 50 and ValorPis 1.65 and 0.825, give one line with
            // VL_ITEM 150 and VL_PIS 2.475. A different AliqPis on one of them would give two
            // lines instead.
            foreach (var reducoesZGrouped in _storeContrib.Movimentos
                .SomenteReducaoZ(_reducaoZ)
                .SomenteModelos("2D")
                .SomenteNaoCancelados()
                .SomenteContribuicaoSocial()
                .GroupBy(c => new
                {
                    c.CstPis,
                    c.AliqPis,
                    c.Item,
                    c.AccountCode
                }))
            {
                _cstPis.Value = reducoesZGrouped.Key.CstPis;
                _valorItem.Value = reducoesZGrouped.Sum(v => v.ValorContabil);
                _aliqPis.Value = reducoesZGrouped.Key.AliqPis;
                // The quantity fields are instance state reused by every group, so they are set to
                // null on each pass. This keeps no value lingering from an earlier line.
                _quantidadeAliqPis.Value = null;
                _quantidadeBasePis.Value = null;
                _valorBasePis.Value = reducoesZGrouped.Sum(v => v.BasePis);
                _valorPis.Value = reducoesZGrouped.Sum(v => v.ValorPis);
                _codigoItem.Value = reducoesZGrouped.Key.Item;
                _codigoContaContabil.Value = reducoesZGrouped.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Stores the ReducaoZ first, because the params overload reads it only from _reducaoZ.
        /// Append(stringBuilder) then resolves to that overload with an empty key array.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, ReducaoZ reducaoZ)
        {
            _reducaoZ = reducaoZ;
            Append(stringBuilder);
        }
    }

    /// <summary>
    /// Mirrors RegistroC481 for COFINS. It applies the same four filters, groups by CstCofins,
    /// AliqCofins, Item and AccountCode, and sums ValorContabil, BaseCofins and ValorCofins per
    /// group.
    /// </summary>
    public class RegistroC485 : Registro, IRegistroReducaoZ
    {
        private readonly IContribStore _storeContrib;
        private ReducaoZ _reducaoZ;

        private readonly NumericoCodigoIdentificacao _cstCofins =
            new NumericoCodigoIdentificacao("CST_COFINS", 2, true);

        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);

        private readonly Numerico _quantidadeBaseCofins =
            new Numerico("QUANT_BC_COFINS", 19, false, false, 4);

        private readonly Numerico _quantidadeAliqCofins =
            new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);

        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public RegistroC485(IContribStore storeContrib) : base("C485")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstCofins);
            AddField(_valorItem);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_quantidadeAliqCofins);
            AddField(_valorCofins);
            AddField(_codigoItem);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var reducoesZGrouped in _storeContrib.Movimentos
                .SomenteReducaoZ(_reducaoZ)
                .SomenteNaoCancelados()
                .SomenteContribuicaoSocial()
                .SomenteModelos("2D")
                .GroupBy(c => new
                {
                    c.CstCofins,
                    c.AliqCofins,
                    c.Item,
                    c.AccountCode
                }))
            {
                _cstCofins.Value = reducoesZGrouped.Key.CstCofins;
                _valorItem.Value = reducoesZGrouped.Sum(v => v.ValorContabil);
                _aliqCofins.Value = reducoesZGrouped.Key.AliqCofins;
                // These fields are cleared on every group for the same reason as in RegistroC481:
                // field objects persist across lines.
                _quantidadeAliqCofins.Value = null;
                _quantidadeBaseCofins.Value = null;
                _valorBaseCofins.Value = reducoesZGrouped.Sum(v => v.BaseCofins);
                _valorCofins.Value = reducoesZGrouped.Sum(v => v.ValorCofins);
                _codigoItem.Value = reducoesZGrouped.Key.Item;
                _codigoContaContabil.Value = reducoesZGrouped.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Same store-then-append contract as RegistroC481. The ReducaoZ must be passed here before
        /// the params overload can filter by it.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, ReducaoZ reducaoZ)
        {
            _reducaoZ = reducaoZ;
            Append(stringBuilder);
        }
    }

    /// <summary>
    /// Holds NUM_PROC and IND_PROC for an EquipamentoEcf. The two-argument Append stores the
    /// equipment before calling the params overload.
    /// </summary>
    public class RegistroC489 : Registro, IRegistroEquipamentoEcf
    {
        private readonly IContribStore _storeContrib;
        private EquipamentoEcf _equipamentoEcf;
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroC489(IContribStore storeContrib) : base("C489")
        {
            _storeContrib = storeContrib;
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

        public void Append(IStringBuilder stringBuilder, EquipamentoEcf equipamentoEcf)
        {
            _equipamentoEcf = equipamentoEcf;
            Append(stringBuilder);
        }
    }
}
