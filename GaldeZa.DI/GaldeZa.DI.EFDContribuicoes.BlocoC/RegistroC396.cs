/*
 * Writes one C396 line for every movement in the parent key, with no grouping. Item, value,
 * discount, CSTs, bases, rates and tax amounts are copied from each movement. The store is
 * consulted only for its credit-nature configurations, which supply NAT_BC_CRD. Its parent
 * RegistroC395 passes each document group as a list, so the lines written here itemize that group.
 */
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC396 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, isMandatory: true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, isMandatory: true, scale: 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, scale: 2);
        private readonly NumericoCodigoIdentificacao _naturezaBaseCredito = new NumericoCodigoIdentificacao("NAT_BC_CRD", 2, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, scale: 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, scale: 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, scale: 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, scale: 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, scale: 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);

        public RegistroC396(IContribStore contribStore)
            : base("C396")
        {
            _storeContrib = contribStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_naturezaBaseCredito);
            AddField(_cstPis);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs();

            foreach (var movimento in movimentos)
            {
                _codigoItem.Value = movimento.Item;
                _valorItem.Value = movimento.ValorContabil;
                _valorDesconto.Value = movimento.DescontoTotalLinha();
                // NAT_BC_CRD comes from the first configuration whose Cst equals the movement's
                // COFINS CST and whose CFOP, Utilizacao (compared as text via ToString), PIS rate
                // and COFINS rate all match. When none matches, a newly constructed default
                // configuration is used instead, so ObterPrimeiroBaseCalculoCredito is always
                // called on a non-null object.
                _naturezaBaseCredito.Value = (_storeContrib.ConfiguracoesNaturezaTipoCredito.FirstOrDefault(x => x.Cst == movimento.CstCOFINS &&
                    x.Cfop == movimento.CFOP && x.Utilizacao.ToString() == movimento.Utilizacao &&
                    x.AliqPis == movimento.AliqPIS && x.AliqCofins == movimento.AliqCOFINS) ?? new PisCofins.Settings.NaturezaTipoCreditoConfiguracao.NaturezaTipoCreditoConfig()).ObterPrimeiroBaseCalculoCredito();

                _cstPis.Value = movimento.CstPis;
                // The PIS base comes from BasePisSomada, while the COFINS base below is read
                // directly from BaseCOFINS.
                _valorBasePis.Value = movimento.BasePisSomada();
                _aliqPis.Value = movimento.AliqPIS;
                _valorPis.Value = movimento.ValorPIS;
                _cstCofins.Value = movimento.CstCOFINS;
                _valorBaseCofins.Value = movimento.BaseCOFINS;
                _aliqCofins.Value = movimento.AliqCOFINS;
                _valorCofins.Value = movimento.ValorCOFINS;
                _codigoContaContabil.Value = movimento.AccountCode;

                // Every field is assigned before AppendLine, because the field objects are shared
                // across iterations and would otherwise still hold the previous movement's values.
                AppendLine(stringBuilder);
            }
        }
    }
}
