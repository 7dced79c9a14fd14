/*
 * Builds F550 lines for one establishment. Append groups the filtered movements, and for each
 * group it fills the shared field objects, reports the amounts to the store, saves a PisCofinsF550
 * copy and writes the line. GerarRegistrosPorLCM then writes one ungrouped line per LCM entry. The
 * field objects hold only the current line, so every value must be set before saving and
 * AppendLine read them.
 */
using GaldeZa.DI.Sped.Campos;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Models;
using System.Linq;
using System;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.FileServices.WriteFile.Generic;
using GaldeZa.DI.ObrigacoesAcessorias.Model.BaseObjects;
using GaldeZa.DI.ObrigacoesAcessorias.Models;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF550 : Sped.Registro, Sped.IRegistroEstabelecimento
    {
        /// <summary>
        /// Source of the movements, the PisCofinsSetting and the rounding switch, and sink for the
        /// computed amounts through ConsiderarBaseApuracao and PisCofinsServico.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly Numerico _vlrReceitaAuferidaCombinacao = new Numerico("VL_REC_COMP", 19, true);
        private readonly NumericoCodigoIdentificacao _codigoSitTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorDescontoPis = new Numerico("VL_DESC_PIS", 19);
        private readonly Numerico _valorBcPis = new Numerico("VL_BC_PIS", 19);
        /// <summary>
        /// ALIQ_PIS and ALIQ_COFINS hold percentages: Append divides them by 100 before multiplying
        /// a base.
        /// </summary>
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19);
        private readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorDescontoCofins = new Numerico("VL_DESC_COFINS", 19);
        private readonly Numerico _valorBcCofins = new Numerico("VL_BC_COFINS", 19);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, false, false, 0);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);

        public RegistroF550(IContribStore storeContrib, List<Sped.IRegistroMovimentoFilho> registrosFilhos)
            : base("F550")
        {
            this._storeContrib = storeContrib;

            // Child records passed in are kept in the base class's Registros list; RegistroF559 is
            // one type that implements the child interface.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_vlrReceitaAuferidaCombinacao);
            AddField(_codigoSitTribPis);
            AddField(_valorDescontoPis);
            AddField(_valorBcPis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoSitTribCofins);
            AddField(_valorDescontoCofins);
            AddField(_valorBcCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoModelo);
            AddField(_cfop);
            AddField(_codigoConta);
            AddField(_informacaoComplementar);
        }

        public void Append(Sped.IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // Only movements of this establishment that pass the non-cancelled and
            // social-contribution filters feed the groups below.
            var movimentosTrabalha = _storeContrib.Movimentos.SomenteEstabelecimento(estabelecimento).SomenteNaoCancelados().SomenteContribuicaoSocial();

            // Each distinct combination of model, CFOP, PIS and COFINS CST and rate, and account
            // code becomes one F550 line; movements differing in any of these seven values land in
            // separate lines.
            var movimentos =
                from c in movimentosTrabalha
                group c by new
                {
                    Model = c.Model,
                    Cfop = c.CFOP,
                    CstPis = c.CstPis,
                    AliqPis = c.AliqPIS,
                    CstCofins = c.CstCOFINS,
                    AliqCofins = c.AliqCOFINS,
                    AccountCode = c.AccountCode
                } into g
                select g;

            var MovimentosDevolucaoContribuicaoPrevidenciaria =
                _storeContrib.SomenteDevolucaoMovimentosContribuicaoPrevidenciariaQueryble(estabelecimento, false)
                .Join(movimentosTrabalha, c => c.BaseDocEntry, f => f.DocEntry, (T1, T2) => new { T1, T2 })
                .Where(h__TransparentIdentifier0 => ((h__TransparentIdentifier0.T1.BaseObjType == h__TransparentIdentifier0.T2.ObjType) && (h__TransparentIdentifier0.T1.BaseLineNum == h__TransparentIdentifier0.T2.LineNum)))
                .Select(c => new
                {
                    Model = c.T2.Model,
                    Cfop = c.T2.CFOP,
                    CstPis = c.T2.CstPis,
                    CstCofins = c.T2.CstCOFINS,
                    AliqPis = c.T2.AliqPIS,
                    AliqCofins = c.T2.AliqCOFINS,
                    AccountCode = c.T2.AccountCode,
                    BasePis = c.T1.BasePIS,
                    BaseCofins = c.T1.BaseCOFINS
                }).ToList();

            foreach (var g in movimentos)
            {
                _codigoSitTribPis.Value = g.Key.CstPis;
                _aliquotaPis.Value = g.Key.AliqPis;
                _codigoSitTribCofins.Value = g.Key.CstCofins;
                _aliquotaCofins.Value = g.Key.AliqCofins;

                // Model 98 is written as 99 and 99 as 98; any other model passes through
                // unchanged.
                string codigoModelo = "98";
                string codigoModeloOposto = "99";
                var codigoModeloFinal = g.Key.Model == codigoModelo ? codigoModeloOposto 
                    : g.Key.Model == codigoModeloOposto ? codigoModelo
                    : g.Key.Model;

                _codigoModelo.Value = codigoModeloFinal;
                _cfop.Value = g.Key.Cfop;
                _codigoConta.Value = g.Key.AccountCode;

                // Receipt value is accounting value minus IPI minus ICMS ST, each summed over the
                // group, e.g. 1000 - 50 - 30 = 920.
                var vlrComp = g.Sum(c => c.ValorContabil) - g.Sum(c => c.ValorIPI) - g.Sum(c => c.ValorICMSSt);
                _vlrReceitaAuferidaCombinacao.Value = vlrComp;
                
                decimal valorBcPis = g.Sum(c => c.BasePIS);
                // The discount is the gap between that value and the PIS base, only when the base
                // is positive: with a base of 900 it is 920 - 900 = 20; with a base of 0 it is 0.
                _valorDescontoPis.Value = valorBcPis > 0 ? vlrComp - valorBcPis : 0;
                _valorBcPis.Value = valorBcPis;
                // With CalcularDiferencaArredondamento on, PIS is recomputed from the summed base,
                // e.g. 900 × 1.65 / 100 = 14.85, rounded to two decimals with Math.Round's default
                // to-even mode; otherwise the movements' stored PIS amounts are summed. COFINS
                // below follows the same rule.
                _valorPis.Value = _storeContrib.CalcularDiferencaArredondamento
                    ? Math.Round((valorBcPis * (g.Key.AliqPis / 100)), 2)
                    : g.Sum(c => c.ValorPIS);

                decimal valorBcCofins = g.Sum(c => c.BaseCOFINS);
                _valorDescontoCofins.Value = valorBcCofins > 0 ? vlrComp - valorBcCofins : 0;
                _valorBcCofins.Value = valorBcCofins;
                _valorCofins.Value = _storeContrib.CalcularDiferencaArredondamento
                    ? Math.Round((valorBcCofins * (g.Key.AliqCofins / 100)), 2)
                    : g.Sum(c => c.ValorCOFINS);

                // The store turns the group into one Movimento whose accounting, PIS and COFINS
                // amounts are overwritten with the line's values before ConsiderarBaseApuracao
                // records it under F550.
                var m = _storeContrib.ObterMovimentoDeAgrupamento(g);
                m.ValorContabil = g.Sum(c => c.ValorContabil) - g.Sum(c => c.ValorIPI) - g.Sum(c => c.ValorICMSSt);
                m.ValorPIS = _valorPis.Value.To<decimal>();
                m.ValorCOFINS = _valorCofins.Value.To<decimal>();
                _storeContrib.ConsiderarBaseApuracao(m, "F550");

                // Must stay after the field assignments above; moving it earlier would save the
                // previous group's values.
                SalvarRegistroF550(estabelecimento);

                AppendLine(stringBuilder);
            }

            // LCM-based lines are written after all grouped lines.
            GerarRegistrosPorLCM(stringBuilder, estabelecimento);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Copies the current field values into a new PisCofinsF550 object tied to the
        /// establishment and the PisCofinsSetting, casting each Value to decimal or string.
        /// </summary>
        private void SalvarRegistroF550(Estabelecimento estabelecimento)
        {
            var f550 = DBGaldeZa.CreateObject<PisCofins.Settings.PisCofinsF550>();
            f550.EntidadeId = estabelecimento.Codigo;
            f550.PisCofinsSettingId = _storeContrib.PisCofinsSetting.Id;
            f550.ValorTotalReceitaAuferida = (decimal)_vlrReceitaAuferidaCombinacao.Value;
            f550.CSTPIS = (string)_codigoSitTribPis.Value;
            f550.ValorDescontoPIS = (decimal)_valorDescontoPis.Value;
            f550.BaseCalculoPIS = (decimal)_valorBcPis.Value;
            f550.AliqPIS = (decimal)_aliquotaPis.Value;
            f550.ValorPIS = (decimal)_valorPis.Value;
            f550.CSTCOFINS = (string)_codigoSitTribCofins.Value;
            f550.ValorDescontoCOFINS = (decimal)_valorDescontoCofins.Value;
            f550.BaseCalculoCOFINS = (decimal)_valorBcCofins.Value;
            f550.AliqCOFINS = (decimal)_aliquotaCofins.Value;
            f550.ValorCOFINS = (decimal)_valorCofins.Value;
            f550.Modelo = (string)_codigoModelo.Value;
            f550.CFOP = (string)_cfop.Value;
            f550.ContaContabil = (string)_codigoConta.Value;
            // INFO_COMPL is not copied: the saved copy gets an empty string, the setting's start
            // date as document date, and the automatically-generated flag.
            f550.InfCompl = string.Empty;
            f550.DocDate = _storeContrib.PisCofinsSetting.DataInicial;
            f550.GeradoAutomatico = true;
            DBGaldeZa.Save(f550);
        }

        /// <summary>
        /// Writes one F550 line per entry of MovimentosF550PorLCM for this establishment, without
        /// grouping, and hands each entry to PisCofinsServico.AdicionarF550Por instead of saving
        /// through SalvarRegistroF550.
        /// </summary>
        private void GerarRegistrosPorLCM(Sped.IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            var movimentos =
                from c in _storeContrib.MovimentosF550PorLCM.Where(c => c.Entidade == estabelecimento.Codigo)
                select c;

            foreach (var g in movimentos.ToList())
            {
                _codigoSitTribPis.Value = g.CstPis;
                _aliquotaPis.Value = g.AliqPIS;
                _codigoSitTribCofins.Value = g.CstCOFINS;
                _aliquotaCofins.Value = g.AliqCOFINS;
                // These lines carry no model or CFOP, so both fields are cleared to empty strings;
                // otherwise they would keep the last grouped line's values.
                _codigoModelo.Value = string.Empty;
                _cfop.Value = string.Empty;
                _codigoConta.Value = g.AccountCode;

                // The entry's accounting value is used as is and both discounts are fixed at zero,
                // unlike the grouped lines.
                _vlrReceitaAuferidaCombinacao.Value = g.ValorContabil;

                decimal valorBcPis = g.BasePIS;
                _valorDescontoPis.Value = 0m;
                _valorBcPis.Value = valorBcPis;
                // PIS and COFINS follow the same rounding switch as the grouped lines.
                _valorPis.Value = _storeContrib.CalcularDiferencaArredondamento
                    ? Math.Round((valorBcPis * (g.AliqPIS / 100)), 2)
                    : g.ValorPIS;

                decimal valorBcCofins = g.BaseCOFINS;
                _valorDescontoCofins.Value = 0m;
                _valorBcCofins.Value = valorBcCofins;
                _valorCofins.Value = _storeContrib.CalcularDiferencaArredondamento
                    ? Math.Round((valorBcCofins * (g.AliqCOFINS / 100)), 2)
                    : g.ValorCOFINS;

                // The entry itself is updated with the reported amounts before it is passed to
                // ConsiderarBaseApuracao and AdicionarF550Por, so both see the written values.
                g.ValorPIS = _valorPis.Value.To<decimal>();
                g.ValorCOFINS = _valorCofins.Value.To<decimal>();
                _storeContrib.ConsiderarBaseApuracao(g, "F550");

                _storeContrib.PisCofinsServico.AdicionarF550Por(g, _storeContrib.PisCofinsSetting, estabelecimento);

                AppendLine(stringBuilder);
            }
        }
    }
}
