/*
 * Writes one C501 line per PIS grouping of the movements handed over by a parent record. A caller
 * first passes the list through Append(stringBuilder, movimentos), which stores it in _movimentos
 * and runs the override. The override filters with SomenteComPis, groups by CST, credit base
 * nature, rate and account code, and sums the item, base and PIS values per group. The field
 * objects are reused, so every group overwrites all seven values before its line is written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC501 : Registro, IRegistroMovimentoFilho
    {
        #region Atributos

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _naturezaBaseCredito = new NumericoCodigoIdentificacao("NAT_BC_CRD", 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, isMandatory: true);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, isMandatory: true, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, isMandatory: true);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);

        #endregion

        #region Construtores

        public RegistroC501() : base("C501")
        {
            AddFields();
        }

        #endregion

        #region Metodos

        private void AddFields()
        {
            AddField(_cstPis);
            AddField(_valorItem);
            AddField(_naturezaBaseCredito);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The anonymous key compares all four members by value. Two movements with CST 50,
            // base nature 1, rate 1.65 and the same account merge into one line, so PIS values 10
            // and 5 become VL_PIS 15; any differing member starts a new line.
            var registroGroups = _movimentos.SomenteComPis()
                                .GroupBy(c => new { CstPis = c.CstPis, c.BaseCalculoCreditoId, c.AliqPis, c.AccountCode });

            foreach (var group in registroGroups)
            {
                _cstPis.Value = group.Key.CstPis;
                _valorItem.Value = group.Sum(c => c.ValorContabil);
                _naturezaBaseCredito.Value = group.Key.BaseCalculoCreditoId;
                _valorBasePis.Value = group.Sum(c => c.BasePis);
                _aliqPis.Value = group.Key.AliqPis;
                _valorPis.Value = group.Sum(c => c.ValorPis);
                _codigoContaContabil.Value = group.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        #endregion

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The override reads this field, so this overload must run before it, and each call
            // replaces the previous list.
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        private List<Movimento> _movimentos;
    }
}
