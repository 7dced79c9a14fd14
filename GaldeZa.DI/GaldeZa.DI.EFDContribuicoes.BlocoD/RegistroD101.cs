/*
 * Writes the D101 lines under one D100 document. The parent's movement list is narrowed with
 * SomenteComPis and, unless the entity setting is on, to movements whose CstPis is outside the
 * listed codes. The remaining movements are grouped by CST, freight nature, credit base and PIS
 * rate. Each group writes one line with summed item, base and PIS values, and for entry groups the
 * credit base is looked up in the store's nature and credit type configurations.
 */
using System;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD101 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Numerico _naturezaFrete = new Numerico("IND_NAT_FRT", 1, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, false);
        private readonly NumericoCodigoIdentificacao _codigoBaseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false);

        private readonly string[] CST_Sem_Direito_Credito = new[]
        {
            "70",
            "71",
            "72",
            "73",
            "74",
            "75"
        };

        public RegistroD101(IContribStore contribStore) : base("D101")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_naturezaFrete);
            AddField(_valorItem);
            AddField(_cstPis);
            AddField(_codigoBaseCalculoCredito);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Unlike D100, which skips a group only when all its CSTs are listed, this drops
            // single movements: a parent with CSTs 50 and 70 yields lines only for the 50
            // movements when the setting is off.
            var movimentos = chaveRegistroSuperior
                .ChaveSuperiorComoMovimentoContribs()
                .SomenteComPis()
                .Where(x => _storeContrib.Entidade.ConsiderarDocumentosComCstNaoGeradoresDeCredito || !CST_Sem_Direito_Credito.Contains(x.CstPis));

            // One line per distinct combination; the key values feed IND_NAT_FRT, CST_PIS,
            // NAT_BC_CRED and ALIQ_PIS directly.
            foreach (var movimento in movimentos
                .GroupBy(x => new
                {
                    x.CstPis,
                    NaturezaFreteContratadoId = x.IndNatFrete,
                    x.BaseCalculoCreditoId,
                    x.AliqPIS
                }))
            {
                _naturezaFrete.Value = movimento.Key.NaturezaFreteContratadoId;
                _valorItem.Value = movimento.Sum(c => c.ValorMercadoria);
                _cstPis.Value = movimento.Key.CstPis;
                _codigoBaseCalculoCredito.Value = movimento.Key.BaseCalculoCreditoId;
                // When the group's first movement has IndOper "0", the configuration matching its
                // COFINS CST, CFOP, Utilizacao as text and both rates replaces the grouped credit
                // base. With no match, ObterPrimeiroBaseCalculoCredito is read from a new default
                // NaturezaTipoCreditoConfig.
                if (movimento.First().IndOper == "0")
                {
                    _codigoBaseCalculoCredito.Value = (_storeContrib.ConfiguracoesNaturezaTipoCredito.FirstOrDefault(x => x.Cst == movimento.First().CstCOFINS && x.Cfop == movimento.First().CFOP
                                && (x.Utilizacao.ToString()) == movimento.First().Utilizacao && x.AliqPis == movimento.First().AliqPIS && x.AliqCofins == movimento.First().AliqCOFINS) ?? new NaturezaTipoCreditoConfig()).ObterPrimeiroBaseCalculoCredito();
                }
                _basePis.Value = movimento.Sum(c => c.BasePIS);
                _aliquotaPis.Value = movimento.Key.AliqPIS;
                _valorPis.Value = movimento.Sum(c => c.ValorPIS);
                // COD_CTA takes the largest AccountCode by default string comparison, e.g. "1.1"
                // and "2.3" give "2.3", so differing accounts in one group collapse to a single
                // code.
                _codigoContaAnalitica.Value = movimento.Max(c => c.AccountCode);

                AppendLine(stringBuilder);
            }
        }
    }
}
