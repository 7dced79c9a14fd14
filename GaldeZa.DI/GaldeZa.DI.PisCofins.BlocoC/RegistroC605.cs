/*
 * Writes one C605 line per COFINS grouping of the movements a parent record hands over, mirroring
 * the PIS children with COFINS values. Append(stringBuilder, movimentos) stores the list and runs
 * the override. The override filters with SomenteComCofins, groups by COFINS CST, rate and account
 * code, and writes summed item, base and COFINS values, overwriting the reused field objects for
 * each group.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC605 : Registro, IRegistroMovimentoFilho
    {
        #region Atributos

        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, isMandatory: true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, isMandatory: true);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, isMandatory: true, scale: 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, isMandatory: true);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);

        #endregion

        #region Construtores

        public RegistroC605() : base("C605")
        {
            AddFields();
        }

        #endregion

        #region Metodos

        private void AddFields()
        {
            AddField(_cstCofins);
            AddField(_valorItem);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Two movements with CST 01, rate 7.6 and the same account merge, so COFINS values
            // 7.60 and 15.20 give one line with VL_COFINS 22.80; a different account code gives a
            // separate line.
            var registroGroups = _movimentos.SomenteComCofins()
                                .GroupBy(c => new { c.CstCofins, c.AliqCofins, c.AccountCode });

            foreach (var group in registroGroups)
            {
                _cstCofins.Value = group.Key.CstCofins;
                _valorItem.Value = group.Sum(c => c.ValorContabil);
                _valorBaseCofins.Value = group.Sum(c => c.BaseCofins);
                _aliqCofins.Value = group.Key.AliqCofins;
                _valorCofins.Value = group.Sum(c => c.ValorCofins);
                _codigoContaContabil.Value = group.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        #endregion

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The override reads _movimentos, so this overload must run first, and each call
            // replaces the previous list.
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        private List<Movimento> _movimentos;
    }
}
