/*
 * Writes one item line per movement taken from the parent key, numbered from 1 in LineNum order,
 * and reports each movement to the contribution store as its line is written. Movements with
 * IndOper "0" get a credit origin (1 for imports, 0 otherwise) and a credit nature looked up from
 * the store's nature configurations. Other movements leave the origin empty and keep the nature
 * taken from BaseCalculoCreditoId. The field objects are shared and overwritten for every line, so
 * all of them must be set before each AppendLine.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class RegistroA170 : Sped.Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Numerico _numeroSequencial = new Numerico("NUM_ITEM", 4, true, false, 0);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, true, null);
        private readonly Alpha _descricaoItem = new Alpha("DESCR_COMPL", 255, false, false, null);
        private readonly Numerico _valorTotalItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _naturezaBaseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, false);
        private readonly Numerico _indicadorOrigemCredito = new Numerico("IND_ORIG_CRED", 1, false, false, 0);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false, false, null);
        private readonly Alpha _codigoCentroCusto = new Alpha("COD_CCS", 60, false, false, null);

        /// <summary>
        /// The store is kept for nature lookups and for recording each written movement.
        /// </summary>
        public RegistroA170(IContribStore contribStore) : base("A170")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_numeroSequencial);
            AddField(_codigoItem);
            AddField(_descricaoItem);
            AddField(_valorTotalItem);
            AddField(_valorDesconto);
            AddField(_naturezaBaseCalculoCredito);
            AddField(_indicadorOrigemCredito);
            AddField(_cstPis);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoConta);
            AddField(_codigoCentroCusto);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Restarts at 1 on every Append call, so numbering is per parent key.
            var numeroSequencial = 1;
            // Sorting by LineNum fixes NUM_ITEM: movements with LineNum 5, 2 and 9 get NUM_ITEM 2,
            // 1 and 3 respectively.
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().OrderBy(c => c.LineNum);
            foreach (var movimento in movimentos)
            {
                _numeroSequencial.Value = numeroSequencial;
                _codigoItem.Value = movimento.Item;
                // Accents are stripped from the description before it is written.
                _descricaoItem.Value = movimento.Descridao.NoAccents();
                _valorTotalItem.Value = movimento.ValorMercadoria;
                _valorDesconto.Value = movimento.DescontoTotalLinha();
                // An id of 0 writes an empty field; for IndOper "0" this value is replaced below.
                _naturezaBaseCalculoCredito.Value = movimento.BaseCalculoCreditoId == 0 ? null : movimento.BaseCalculoCreditoId;

                if (movimento.IndOper == "0")
                {
                    _indicadorOrigemCredito.Value = movimento.EhImportacao() ? 1 : 0;

                    // The first configuration matching the CST (compared with the COFINS CST),
                    // CFOP, Utilizacao text and both rates supplies the nature; with no match, a
                    // new default configuration is asked instead.
                    var naturezaCredito = (_storeContrib.ConfiguracoesNaturezaTipoCredito.FirstOrDefault(x =>
                            x.Cst == movimento.CstCOFINS
                            && x.Cfop == movimento.CFOP
                            && x.Utilizacao.ToString() == movimento.Utilizacao
                            && x.AliqPis == movimento.AliqPIS
                            && x.AliqCofins == movimento.AliqCOFINS) ?? new NaturezaTipoCreditoConfig())
                        .ObterPrimeiroBaseCalculoCredito();
                    _naturezaBaseCalculoCredito.Value = naturezaCredito;

                    // A nature of "0" is written as an empty field.
                    if (naturezaCredito == "0")
                        _naturezaBaseCalculoCredito.Value = null;

                    // Entry movements go to the store's entry base and the other branch to the
                    // general base, both tagged with "A170".
                    _storeContrib.ConsiderarBaseApuracaoEntradas(movimento, "A170");
                }
                else
                {
                    // Non-entry movements write IND_ORIG_CRED empty.
                    _indicadorOrigemCredito.Value = null;
                    _storeContrib.ConsiderarBaseApuracao(movimento, "A170");
                }

                // CST, bases, rates and values come straight from the movement in both branches.
                _cstPis.Value = movimento.CstPis;
                _valorBasePis.Value = movimento.BasePIS;
                _aliqPis.Value = movimento.AliqPIS;
                _valorPis.Value = movimento.ValorPIS;

                _cstCofins.Value = movimento.CstCOFINS;
                _valorBaseCofins.Value = movimento.BaseCOFINS;
                _aliqCofins.Value = movimento.AliqCOFINS;
                _valorCofins.Value = movimento.ValorCOFINS;
                _codigoConta.Value = movimento.AccountCode;
                _codigoCentroCusto.Value = movimento.DimensaoFiscal;
                AppendLine(stringBuilder);

                // Advanced only after a line is written, so the numbers have no gaps.
                numeroSequencial++;
            }
        }
    }
}
