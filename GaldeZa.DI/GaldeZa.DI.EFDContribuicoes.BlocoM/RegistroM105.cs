/*
 * Writes one M105 line for each distinct pair of credit-base code and CST among the parent M100
 * item's RegistrosM105, with each group's amounts summed into the record's fields. The constructor
 * registers nine field objects in the order they are written. Append reuses those same objects for
 * every group: it overwrites their values and then calls AppendLine. As a result, the fields hold
 * the last group's values once Append returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM105 : Registro, IRegistro
    {
        readonly Alpha _codBaseCalculoCredito = new Alpha("NAT_BC_CRED", 2);
        readonly Numerico _cstPis = new Numerico("CST_PIS", 2, true, false, 0);
        readonly Numerico _valorBasePisTotal = new Numerico("VL_BC_PIS_TOT", 19, false);
        readonly Numerico _valorBasePisCumulativa = new Numerico("VL_BC_PIS_CUM", 19, false);
        readonly Numerico _valorBasePisNaoCumulativa = new Numerico("VL_BC_PIS_NC", 19, false);
        readonly Numerico _valorBaseCalculoCreditoPis = new Numerico("VL_BC_PIS", 19, false);
        readonly Numerico _quantidadeTotalBaseCalculoCreditoApuradoUnidadeMedida = new Numerico("QUANT_BC_PIS_TOT", 19, false, false, 3);
        readonly Numerico _valorParcelaBaseCalculoCreditoPis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        readonly Alpha _descricaoCredito = new Alpha("DESC_CRED", 60, false, false);
        /// <summary>
        /// A group whose credit-base code equals this value is written with an empty NAT_BC_CRED
        /// instead of "0".
        /// </summary>
        const string _codigoInvalido = "0";
        readonly IContribStore _storeContrib;

        public RegistroM105(IContribStore contribStore) : base("M105")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        void AddiFields()
        {
            AddField(_codBaseCalculoCredito);
            AddField(_cstPis);
            AddField(_valorBasePisTotal);
            AddField(_valorBasePisCumulativa);
            AddField(_valorBasePisNaoCumulativa);
            AddField(_valorBaseCalculoCreditoPis);
            AddField(_quantidadeTotalBaseCalculoCreditoApuradoUnidadeMedida);
            AddField(_valorParcelaBaseCalculoCreditoPis);
            AddField(_descricaoCredito);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key must be a PisCofinsM100. Any other type makes the `as` cast yield
            // null, and reading RegistrosM105 then throws. An empty key array throws before that.
            var registrosCredito = (chaveRegistroSuperior[0] as PisCofinsM100).RegistrosM105;

            // Items share a group only when both the code and the CST are equal, and groups come
            // out in order of first appearance. Example: items (01, 50), (01, 50), (02, 50)
            // produce two lines, and the first line sums two items.
            var lista = registrosCredito.GroupBy(c => new { c.CodigoBaseCalculoCredito, c.CstPis });

            foreach (var grupo in lista)
            {
                _codBaseCalculoCredito.Value = grupo.Key.CodigoBaseCalculoCredito.Equals(_codigoInvalido) ? string.Empty : grupo.Key.CodigoBaseCalculoCredito;
                _cstPis.Value = grupo.Key.CstPis;
                _valorBasePisTotal.Value = grupo.Sum(c => c.ValorTotalBaseCalculo);
                _valorBasePisCumulativa.Value = grupo.Sum(c => c.ParcelaValorTotalBaseCalculo);
                _valorBasePisNaoCumulativa.Value = grupo.Sum(c => c.ValorTotalBaseCalculoCredito);
                _valorBaseCalculoCreditoPis.Value = grupo.Sum(c => c.ValorBaseCalculoCredito);
                // If no item in the group has a positive quantity, the field is set to null and
                // written empty rather than as zero. Otherwise the sum covers every item in the
                // group. Example: quantities 2.5 and 0 give 2.5, while 0 and 0 give null.
                if (grupo.Any(c => c.QuantidadeTotalBaseCalculoCredito > 0))
                    _quantidadeTotalBaseCalculoCreditoApuradoUnidadeMedida.Value = grupo.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                else
                    _quantidadeTotalBaseCalculoCreditoApuradoUnidadeMedida.Value = null;
                _valorParcelaBaseCalculoCreditoPis.Value = grupo.Sum(c => c.ParcelaBaseCalculoCreditoQuantidade);
                // One description stands for the whole group: the greatest under the default
                // string comparison. Max skips nulls and returns null only when every description
                // is null.
                _descricaoCredito.Value = grupo.Max(c => c.DescricaoCredito);
                AppendLine(stringBuilder);
            }
        }

        #region Métodos interface IRegistro não usados.
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) { }
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros) { }


        #endregion
    }
}
