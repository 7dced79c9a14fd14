/*
 * Builds the F500 cash-basis revenue lines for one establishment and declares the field layouts of
 * the F509, F510 and F519 registers. RegistroF500 gets the establishment through its two-argument
 * Append, which stores it and then runs the override, so the override depends on that field being
 * set first. The override reads movements from three sources in a fixed order: non-LCM store
 * movements, then LCM store movements, then manually entered setting rows. Each source is grouped
 * by entity, CST, CFOP, rates, model and account. For each group, the shared field objects are
 * filled, the group is reported to the contribution store and one line is appended. RegistroF510
 * takes its child registers in its constructor and adds them to Registros.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    /// <summary>
    /// All groups reuse the same field objects. Every loop iteration below overwrites each of the
    /// fifteen fields before AppendLine, so no value carries over from the previous group.
    /// </summary>
    public class RegistroF500 : Registro, IRegistroEstabelecimento
    {
        #region Campos
        /// <summary>
        /// Assigned only by Append(stringBuilder, estabelecimento). Every query below filters on
        /// its Codigo, so it must be set before the override runs.
        /// </summary>
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Supplies the cached MovimentoReceitaCaixa list and the active PisCofinsSetting, and
        /// receives each written group through ConsiderarBaseApuracao.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly Numerico _vlrTotalReceitaRecebida = new Numerico("VL_REC_CAIXA", 19, isMandatory: true, scale: 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorDescontoPis = new Numerico("VL_DESC_PIS", 19, scale: 2);
        private readonly Numerico _valorBcPis = new Numerico("VL_BC_PIS", 19, scale: 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, scale: 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorDescontoCofins = new Numerico("VL_DESC_COFINS", 2, scale: 0);
        private readonly Numerico _valorBcCofins = new Numerico("VL_BC_COFINS", 19, scale: 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, scale: 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, scale: 2);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, false);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);
        #endregion

        public RegistroF500(IContribStore storeContrib)
            : base("F500")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        /// <summary>
        /// Called once from the constructor to register the fifteen fields with the base Registro,
        /// in the same sequence as their declarations.
        /// </summary>
        private void AddiFields()
        {
            AddField(_vlrTotalReceitaRecebida);
            AddField(_cstPis);
            AddField(_valorDescontoPis);
            AddField(_valorBcPis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_valorDescontoCofins);
            AddField(_valorBcCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoModelo);
            AddField(_cfop);
            AddField(_codigoConta);
            AddField(_informacaoComplementar);
        }

        /// <summary>
        /// Stores the establishment, then calls the one-argument form. That call binds to the
        /// params override with an empty key array.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            Append(stringBuilder);
        }

        /// <summary>
        /// The three sources run in this order, so non-LCM lines come first, then LCM lines, then
        /// manually entered lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AdicionarMovimentosQueNaoSaoLCM(stringBuilder);
            AdicionarMovimentosLCM(stringBuilder);
            AdicionarMovimentosInseridosManualmente(stringBuilder);
        }

        /// <summary>
        /// Reads PisCofinsF500 rows for this establishment that are not GeradoAutomatico and belong
        /// to the current setting Id. It maps them into MovimentoReceitaCaixa so the same grouping
        /// and sums apply as for store movements; DocDate fills both CreateDate and DocDate. Unlike
        /// the two store-based methods, it does not call AdicionarF500Por.
        /// </summary>
        private void AdicionarMovimentosInseridosManualmente(IStringBuilder stringBuilder)
        {
            var lstF500 = DBGaldeZa.GetAll<PisCofins.Settings.PisCofinsF500>()
              .Where(p => p.EntidadeId == _estabelecimento.Codigo && !p.GeradoAutomatico && p.PisCofinsSettingId == _storeContrib.PisCofinsSetting.Id)
              .Select(m => new MovimentoReceitaCaixa
              {
                  EntidadeId = m.EntidadeId,
                  AliqCofins = m.AliqCOFINS,
                  AliqPis = m.AliqPIS,
                  BaseCofins = m.BaseCOFINS,
                  BasePis = m.BasePIS,
                  ValorCofins = m.ValorCOFINS,
                  ValorPis = m.ValorPIS,
                  ModelId = m.Modelo,
                  CreateDate = m.DocDate,
                  DocDate = m.DocDate,
                  CfopCode = m.CFOP,
                  CstCofins = m.CSTCOFINS,
                  CstPis = m.CSTPIS,
                  AcctCode = m.ContaContabil,
                  SumAppliedLine = m.ReceitaRecebida,
                  InformacaoComplementar = m.InfCompl
              })
                 .GroupBy(m => new
                 {
                     m.EntidadeId,
                     m.CstPis,
                     m.CstCofins,
                     m.CfopCode,
                     m.AliqPis,
                     m.AliqCofins,
                     m.ModelId,
                     m.AcctCode
                 })
                 .ToList();
            // Each group becomes one line. Negative totals are written here; only the LCM method
            // skips them.
            foreach (var registroF500 in lstF500)
            {
                // For example, a group holding receipts of 100.00 and 50.00 gives VL_REC_CAIXA
                // 150.00. The bases and tax values below are summed the same way.
                var totalReceita = registroF500.Sum(v => v.SumAppliedLine);
                _vlrTotalReceitaRecebida.Value = totalReceita;
                _cstPis.Value = registroF500.Key.CstPis;
                // Discounts are written as zero for every group; no source value feeds them.
                _valorDescontoPis.Value = decimal.Zero;
                _valorBcPis.Value = registroF500.Sum(v => v.BasePis);
                _aliquotaPis.Value = registroF500.Key.AliqPis;
                _valorPis.Value = registroF500.Sum(v => v.ValorPis);
                _cstCofins.Value = registroF500.Key.CstCofins;
                _valorDescontoCofins.Value = decimal.Zero;
                _valorBcCofins.Value = registroF500.Sum(v => v.BaseCofins);
                _aliquotaCofins.Value = registroF500.Key.AliqCofins;
                _valorCofins.Value = registroF500.Sum(v => v.ValorCofins);
                // A model code of "0" is written as an empty COD_MOD, while any other code such as
                // "55" is kept as is.
                _codigoModelo.Value = registroF500.Key.ModelId == "0" ? string.Empty : registroF500.Key.ModelId;
                _cfop.Value = registroF500.Key.CfopCode;
                _codigoConta.Value = registroF500.Key.AcctCode;
                // Only the first movement's complementary text is used; the text of the other
                // movements in the group is dropped.
                _informacaoComplementar.Value = registroF500.FirstOrDefault()?.InformacaoComplementar;

                // Turns the group into a single contribution movement and registers it under
                // "F500" as part of the calculation base.
                var movimentoContrib = _storeContrib.ObterMovimentoDeMovimentoCaixa(registroF500);

                _storeContrib.ConsiderarBaseApuracao(movimentoContrib, "F500");

                AppendLine(stringBuilder);
            }
        }

        private void AdicionarMovimentosQueNaoSaoLCM(IStringBuilder stringBuilder)
        {
            // The != TipoLCM filter here and the == TipoLCM filter in AdicionarMovimentosLCM split
            // the establishment's store movements between the two methods, so each movement is
            // handled by exactly one of them.
            var movimentos = _storeContrib.MovimentoReceitaCaixa.Where(m => m.EntidadeId == _estabelecimento.Codigo && m.InvType != Consts.TipoLCM).ToList();

            // Anonymous-type equality compares every member of the key. Movements with the same
            // CST but a different rate, account or CFOP therefore end up on separate lines.
            var agrupadoPorRegimeCaixa = movimentos.GroupBy(m => new
            {
                m.EntidadeId,
                m.CstPis,
                m.CstCofins,
                m.CfopCode,
                m.AliqPis,
                m.AliqCofins,
                m.ModelId,
                m.AcctCode
            }).ToList();

            foreach (var registroF500 in agrupadoPorRegimeCaixa)
            {
                // Sum of received amounts for the group; no sign check is made in this method.
                var totalReceita = registroF500.Sum(v => v.SumAppliedLine);

                _vlrTotalReceitaRecebida.Value = totalReceita;
                _cstPis.Value = registroF500.Key.CstPis;
                _valorDescontoPis.Value = decimal.Zero;
                _valorBcPis.Value = registroF500.Sum(v => v.BasePis);
                _aliquotaPis.Value = registroF500.Key.AliqPis;
                _valorPis.Value = registroF500.Sum(v => v.ValorPis);
                _cstCofins.Value = registroF500.Key.CstCofins;
                _valorDescontoCofins.Value = decimal.Zero;
                _valorBcCofins.Value = registroF500.Sum(v => v.BaseCofins);
                _aliquotaCofins.Value = registroF500.Key.AliqCofins;
                _valorCofins.Value = registroF500.Sum(v => v.ValorCofins);
                _codigoModelo.Value = registroF500.Key.ModelId == "0" ? string.Empty : registroF500.Key.ModelId;
                _cfop.Value = registroF500.Key.CfopCode;
                _codigoConta.Value = registroF500.Key.AcctCode;
                _informacaoComplementar.Value = registroF500.FirstOrDefault()?.InformacaoComplementar;

                var movimentoContrib = _storeContrib.ObterMovimentoDeMovimentoCaixa(registroF500);

                _storeContrib.ConsiderarBaseApuracao(movimentoContrib, "F500");
                // Besides registering the base, passes the group with the current setting and
                // establishment to PisCofinsServico.AdicionarF500Por.
                _storeContrib.PisCofinsServico.AdicionarF500Por(registroF500, _storeContrib.PisCofinsSetting, _estabelecimento);

                AppendLine(stringBuilder);
            }
        }

        private void AdicionarMovimentosLCM(IStringBuilder stringBuilder)
        {
            // Same grouping and output as the non-LCM method, restricted to movements whose
            // InvType equals TipoLCM.
            var movimentos = _storeContrib.MovimentoReceitaCaixa.Where(m => m.EntidadeId == _estabelecimento.Codigo && m.InvType == Consts.TipoLCM).ToList();

            var agrupadoPorRegimeCaixa = movimentos.GroupBy(m => new
            {
                m.EntidadeId,
                m.CstPis,
                m.CstCofins,
                m.CfopCode,
                m.AliqPis,
                m.AliqCofins,
                m.ModelId,
                m.AcctCode
            }).ToList();

            foreach (var registroF500 in agrupadoPorRegimeCaixa)
            {
                var totalReceita = registroF500.Sum(v => v.SumAppliedLine);

                // Groups with a negative total are skipped entirely: no line is written, no base
                // is registered and AdicionarF500Por is not called. For example, entries of -30.00
                // and 10.00 give -20.00 and are dropped, while a total of exactly zero is still
                // written.
                if (totalReceita < decimal.Zero) continue;

                _vlrTotalReceitaRecebida.Value = totalReceita;
                _cstPis.Value = registroF500.Key.CstPis;
                _valorDescontoPis.Value = decimal.Zero;
                _valorBcPis.Value = registroF500.Sum(v => v.BasePis);
                _aliquotaPis.Value = registroF500.Key.AliqPis;
                _valorPis.Value = registroF500.Sum(v => v.ValorPis);
                _cstCofins.Value = registroF500.Key.CstCofins;
                _valorDescontoCofins.Value = decimal.Zero;
                _valorBcCofins.Value = registroF500.Sum(v => v.BaseCofins);
                _aliquotaCofins.Value = registroF500.Key.AliqCofins;
                _valorCofins.Value = registroF500.Sum(v => v.ValorCofins);
                _codigoModelo.Value = registroF500.Key.ModelId == "0" ? string.Empty : registroF500.Key.ModelId;
                _cfop.Value = registroF500.Key.CfopCode;
                _codigoConta.Value = registroF500.Key.AcctCode;
                _informacaoComplementar.Value = registroF500.FirstOrDefault()?.InformacaoComplementar;

                // The same store calls as the non-LCM path follow, so accepted LCM groups are
                // counted in the base and passed to the service.
                var movimentoContrib = _storeContrib.ObterMovimentoDeMovimentoCaixa(registroF500);

                _storeContrib.ConsiderarBaseApuracao(movimentoContrib, "F500");
                _storeContrib.PisCofinsServico.AdicionarF500Por(registroF500, _storeContrib.PisCofinsSetting, _estabelecimento);

                AppendLine(stringBuilder);
            }
        }
    }
    /// <summary>
    /// Child register of process references for F500 movements, holding NUM_PROC and IND_PROC.
    /// </summary>
    public class RegistroF509 : Registro, IRegistroMovimentoFilho
    {
        #region Campos
        /// <summary>
        /// Constructed with false and true flags, unlike the mandatory fields of the parent
        /// registers.
        /// </summary>
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);
        #endregion

        public RegistroF509() : base("F509")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }


        /// <summary>
        /// Part of the Registro contract. Chaining to a parent goes through the
        /// IRegistroMovimentoFilho overload taking a movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
    /// <summary>
    /// Register keyed by quantity-based rates, with the same column structure as F500. QUANT_BC
    /// fields use scale 3 and ALIQ_QUANT fields use scale 4.
    /// </summary>
    public class RegistroF510 : Registro, IRegistroEstabelecimento
    {
        #region Campos
        private readonly Numerico _vlrTotalReceitaRecebida = new Numerico("VL_REC_CAIXA", 19, isMandatory: true, scale: 2);
        private readonly Numerico _codigoSitTribPis = new Numerico("CST_PIS", 2, isMandatory: true);
        private readonly Numerico _valorDescontoPis = new Numerico("VL_DESC_PIS", 19, scale: 2);
        private readonly Numerico _valorBcPis = new Numerico("QUANT_BC_PIS", 19, scale: 3);
        private readonly Numerico _aliquotaReaisPis = new Numerico("ALIQ_PIS_QUANT", 8, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, scale: 2);
        private readonly Numerico _codigoSitTribCofins = new Numerico("CST_COFINS", 2, isMandatory: true);
        private readonly Numerico _valorDescontoCofins = new Numerico("VL_DESC_COFINS", 19, scale: 2);
        private readonly Numerico _bcQuantidadeCofins = new Numerico("QUANT_BC_COFINS", 19, scale: 3);
        private readonly Numerico _aliquotaReaisCofins = new Numerico("ALIQ_COFINS_QUANT", 8, scale: 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, scale: 2);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, false);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);
        #endregion

        /// <summary>
        /// Each supplied child is added to Registros before the fields are registered, so the list
        /// passed in determines the nested registers.
        /// </summary>
        public RegistroF510(List<IRegistroMovimentoFilho> registrosFilhos) : base("F510")
        {
            // Throws if registrosFilhos is null, because ForEach is called on it directly.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        /// <summary>
        /// Registers the fifteen fields in declaration order, mirroring RegistroF500's layout.
        /// </summary>
        private void AddiFields()
        {
            AddField(_vlrTotalReceitaRecebida);
            AddField(_codigoSitTribPis);
            AddField(_valorDescontoPis);
            AddField(_valorBcPis);
            AddField(_aliquotaReaisPis);
            AddField(_valorPis);
            AddField(_codigoSitTribCofins);
            AddField(_valorDescontoCofins);
            AddField(_bcQuantidadeCofins);
            AddField(_aliquotaReaisCofins);
            AddField(_valorCofins);
            AddField(_codigoModelo);
            AddField(_cfop);
            AddField(_codigoConta);
            AddField(_informacaoComplementar);
        }

        /// <summary>
        /// Satisfies IRegistroEstabelecimento, so F510 can be driven per establishment like F500.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
    /// <summary>
    /// Same process-reference layout as RegistroF509, declared under the "F519" identifier for use
    /// as a child of F510.
    /// </summary>
    public class RegistroF519 : Registro, IRegistroMovimentoFilho
    {
        #region Campos
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);
        #endregion

        /// <summary>
        /// Passes "F519" to the base and registers both process fields.
        /// </summary>
        public RegistroF519() : base("F519")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// IRegistroMovimentoFilho overload that receives the parent's movement list.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
