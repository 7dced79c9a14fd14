/*
 * Writes the C381 lines, one for each combination of item, PIS CST, account code and PIS rate
 * among the movements passed down by the parent and filtered by SomenteComPis. Each group's
 * accounting value, PIS base and PIS amount are summed into shared field objects that are refilled
 * per group. Before each line is written, the store picks a representative movement for the group
 * and is told to count it toward the calculation base under "C381".
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC381 : Registro
    {
        /// <summary>
        /// Used for the per-group side effects, not as a data source. The movements come from the
        /// parent key.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _valorTotalItem = new Numerico("VL_ITEM", 19, true, scale: 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, scale: 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, scale: 4);
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, scale: 3);
        private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 8, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, scale: 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, isFixed: false);

        public RegistroC381(IContribStore contribStore) : base("C381")
        {
            _storeContrib = contribStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstPis);
            AddField(_codigoItem);
            AddField(_valorTotalItem);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_quantidadeBasePis);
            AddField(_quantidadeAliqPis);
            AddField(_valorPis);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentosPis = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComPis();

            // The rate is part of the key, so one item with the same CST and account but two PIS
            // rates produces two lines. For example, movements at 1.65% with PIS 1.65 and 3.30
            // merge into one line with VL_PIS 4.95.
            var movimentosAgrupados = from movimento in movimentosPis
                                      group movimento by new
                                      {
                                          movimento.Item,
                                          movimento.CstPis,
                                          movimento.AccountCode,
                                          movimento.AliqPIS,
                                      }
                into grupoMovimento
                                      select grupoMovimento;

            foreach (var grupoMovimento in movimentosAgrupados)
            {
                _cstPis.Value = grupoMovimento.Key.CstPis;
                _codigoItem.Value = grupoMovimento.Key.Item;

                _valorTotalItem.Value = grupoMovimento.Sum(c => c.ValorContabil);
                _valorBasePis.Value = grupoMovimento.Sum(c => c.BasePIS);
                // Taken from the key because it is the same across the whole group, unlike the
                // summed values.
                _aliqPis.Value = grupoMovimento.Key.AliqPIS;

                // The quantity-based base and rate are set to null on every line. Only value-based
                // PIS is filled here.
                _quantidadeBasePis.Value = null;
                _quantidadeAliqPis.Value = null;

                _valorPis.Value = grupoMovimento.Sum(c => c.ValorPIS);

                _codigoContaContabil.Value = grupoMovimento.Key.AccountCode;

                // Resolves one movement that stands for the whole group and registers it under
                // this record's code. This happens before AppendLine, so it still runs even though
                // the line is written afterwards.
                var movimentoPrincipal = _storeContrib.ObterMovimentoDeAgrupamento(grupoMovimento);
                _storeContrib.ConsiderarBaseApuracao(movimentoPrincipal, "C381");

                AppendLine(stringBuilder);
            }
        }
    }
}
