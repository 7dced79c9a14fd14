/*
 * Writes D501 lines for one parent document's rows. It keeps only the rows that pass
 * SomenteComPis, then emits one line per distinct combination of CstPis, BaseCalculoCreditoId,
 * AliqPis and AccountCode. The rows must be supplied through the Append overload taking a
 * List<Movimento>, which stores them in _movimentos before the shared Append reads it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Context;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD501 : Registro, IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Replaced on every call from the parent, so it holds only the current document's rows.
        /// </summary>
        private List<Movimento> _movimentos;
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorItens = new Numerico("VL_ITEM", 119, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoBaseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 60, false, false, null);

        public RegistroD501(IContribStore storeContrib) : base("D501")
        {
            _storeContrib = storeContrib;

            AddiFields();

        }

        private void AddiFields()
        {
            AddField(_cstPis);
            AddField(_valorItens);
            AddField(_codigoBaseCalculoCredito);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_contaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Rows without PIS are dropped here, so a document with no PIS rows writes no D501
            // line.
            var movimentos = _movimentos.SomenteComPis();

            // Rows are merged only when all four keys match. For example, two rows with the same
            // CST, credit base, rate 1.65 and account, with ValorContabil 100 and 50, give one
            // line with VL_ITEM 150. A row with a different rate gets a line of its own.
            foreach (var group in movimentos.GroupBy(c => new { c.CstPis, c.BaseCalculoCreditoId, c.AliqPis, c.AccountCode }))
            {
                _cstPis.Value = group.Key.CstPis;
                _codigoBaseCalculoCredito.Value = group.Key.BaseCalculoCreditoId;
                _contaAnalitica.Value = group.Key.AccountCode;

                // The rate is a grouping key, so it is written as-is and never summed.
                _aliquotaPis.Value = group.Key.AliqPis;
                _valorItens.Value = group.Sum(c => c.ValorContabil);
                _basePis.Value = group.Sum(c => c.BasePis);
                _valorPis.Value = group.Sum(c => c.ValorPis);

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Entry point used by RegistroD500: it stores the document's rows and then writes the
        /// grouped lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
