/*
 * Writes one D505 line per group of the parent record's movements that carry COFINS and whose CST
 * is not one of 70 to 75. Append turns the parent key into movements, filters them, groups them
 * and then, for each group, loads the group's values into this record's field objects before
 * calling AppendLine. The field objects are instance state that is overwritten for every line. The
 * contribution store is only used to look up the credit-nature configuration for NAT_BC_CRED.
 */
using System.Linq;
using GaldeZa.Comum.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD505 : Registro
    {
        /// <summary>
        /// Supplies the credit-nature configurations searched for each group's NAT_BC_CRED value.
        /// </summary>
        readonly IContribStore _storeContrib;

        public RegistroD505(IContribStore contribStore) : base("D505")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        readonly Numerico _valorItens = new Numerico("VL_ITEM", 9, true, false, 2);
        readonly NumericoCodigoIdentificacao _baseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 9, false, false, 2);
        readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        readonly Numerico _valorCofins = new Numerico("VL_COFINS", 9, false, false, 2);
        readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);

        /// <summary>
        /// Movements whose CST matches one of these codes are dropped before grouping, so they
        /// never reach a D505 line.
        /// </summary>
        readonly string[] CST_Sem_Direito_Credito = { "70", "71", "72", "73", "74", "75" };

        private void AddiFields()
        {
            AddField(_cstCofins);
            AddField(_valorItens);
            AddField(_baseCalculoCredito);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The movements come from the parent record's key rather than from the store, so only
            // the parent's documents are summarised.
            var movimentos = chaveRegistroSuperior
                .ChaveSuperiorComoMovimentoContribs()
                .SomenteComCofins()
                .SomenteSemCst(CST_Sem_Direito_Credito);

            // The key also holds the PIS CST and PIS rate, which D505 does not print. Two
            // movements that differ only in those values therefore become two lines with the same
            // printed COFINS data.
            var grupoMovimentos = movimentos
                .GroupBy(c => new
                {
                    c.CstPis,
                    c.CstCOFINS,
                    c.AliqPIS,
                    c.AliqCOFINS,
                    c.CFOP,
                    c.Utilizacao,
                    c.AccountCode
                });

            foreach (var movimento in grupoMovimentos)
            {
                _cstCofins.Value = movimento.Key.CstCOFINS;
                // The first configuration matching CST, CFOP, usage (compared as text), PIS rate
                // and COFINS rate wins. When none matches, a new default configuration supplies
                // the value instead, so the lookup never yields null here.
                _baseCalculoCredito.Value = (_storeContrib.ConfiguracoesNaturezaTipoCredito.FirstOrDefault(x => 
                                            x.Cst == movimento.Key.CstCOFINS && 
                                            x.Cfop == movimento.Key.CFOP && 
                                            x.Utilizacao.ToString() == movimento.Key.Utilizacao && 
                                            x.AliqPis == movimento.Key.AliqPIS && 
                                            x.AliqCofins == movimento.Key.AliqCOFINS) ??
                                            new NaturezaTipoCreditoConfig()).ObterPrimeiroBaseCalculoCredito();

                _codigoContaAnalitica.Value = movimento.Key.AccountCode;
                _aliquotaCofins.Value = movimento.Key.AliqCOFINS;
                // The amounts are group totals: two movements with ValorContabil 100.00 and 50.00
                // give VL_ITEM 150.00. The same applies to the base and value.
                _valorItens.Value = movimento.Sum(c => c.ValorContabil);
                _baseCofins.Value = movimento.Sum(c => c.BaseCOFINS);
                _valorCofins.Value = movimento.Sum(c => c.ValorCOFINS);

                // Every field is reassigned above, so no value carries over from the previous
                // group's line.
                AppendLine(stringBuilder);
            }
        }
    }
}
