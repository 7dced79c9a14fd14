/*
 * Writes M505 lines under one M500 line: the PisCofinsM500 passed as the first key element
 * supplies RegistrosM505, which are grouped by credit base code and CST. Each group becomes one
 * line carrying its summed totals, quantities and a single description; only the key-taking Append
 * produces output.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM505 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;

        #region Campos

        private readonly Alpha _codBaseCalculoCredito = new Alpha("NAT_BC_CRED", 2, false, true, null);
        private readonly Numerico  _codigoCstCofins          = new Numerico("CST_COFINS", 2, true, false, 0);
        private readonly Numerico _valorBaseCofins              = new Numerico("VL_BC_COFINS_TOT", 19, false, false, 2);
        private readonly Numerico _valorBaseCofinsCumulativo =  new Numerico("VL_BC_COFINS_CUM", 19, false, false, 2);
        private readonly Numerico _valorBaseCofinsNaoCumulativa = new Numerico("VL_BC_COFINS_NC", 19, false, false, 2);
        private readonly Numerico _baseCofinsCredito = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _baseCreditoApuradoTotal = new Numerico("VL_ITEM", 19, false, false, 3);
        private readonly Numerico _parcelaBaseCofinsCredito = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Alpha _decricaoCredito = new Alpha("DESC_CRED", 60, false, false, null);

        #endregion

        /// <summary>
        /// Credit base code that NAT_BC_CRED writes as string.Empty instead of the code itself.
        /// </summary>
        private const string _codigoInvalido = "0";

        public RegistroM505(IContribStore contribStore) : base("M505")
        {
            _storeContrib = contribStore;

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_codBaseCalculoCredito);
            AddField(_codigoCstCofins);
            AddField(_valorBaseCofins);
            AddField(_valorBaseCofinsCumulativo);
            AddField(_valorBaseCofinsNaoCumulativa);
            AddField(_baseCofinsCredito);
            AddField(_baseCreditoApuradoTotal);
            AddField(_parcelaBaseCofinsCredito);
            AddField(_decricaoCredito);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the first key element is read, and it must be a PisCofinsM500, as
            // RegistroM500.Append passes to each child.
            var obj = chaveRegistroSuperior[0];

            //Agrupar Cst e codigo de credito para gerar os registros
            var registrosM505 = ((obj as PisCofinsM500)).RegistrosM505.GroupBy(c => new { c.CodigoBaseCalculoCredito, c.CstCofins });

            // Each group yields one line. For example, three entries with code 01 and CST 50 plus
            // one entry with code 02 and CST 50 produce two lines, the first summing the three
            // entries.
            foreach (var registro in registrosM505)
            {
                _codBaseCalculoCredito.Value = registro.Key.CodigoBaseCalculoCredito.Equals(_codigoInvalido) ? string.Empty : registro.Key.CodigoBaseCalculoCredito;
                _codigoCstCofins.Value = registro.Key.CstCofins;
                _valorBaseCofins.Value = registro.Sum(c => c.ValorTotalBaseCalculo);
                _valorBaseCofinsCumulativo.Value = registro.Sum(c => c.ParcelaValorTotalBaseCalculo);
                _valorBaseCofinsNaoCumulativa.Value = registro.Sum(c => c.ValorTotalBaseCalculoCredito);
                _baseCofinsCredito.Value = registro.Sum(c => c.ValorBaseCalculoCredito);

                // VL_ITEM is filled only when some entry in the group has a positive quantity;
                // otherwise it is nulled, so the reused field does not carry a previous group's
                // value. For example, quantities 0 and 4 give 4, while 0 and 0 give no value.
                if (registro.Any(c => c.QuantidadeTotalBaseCalculoCredito > 0)) _baseCreditoApuradoTotal.Value = registro.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                else _baseCreditoApuradoTotal.Value = null;
                _parcelaBaseCofinsCredito.Value = registro.Sum(c => c.ParcelaBaseCalculoCreditoQuantidade);
                // Max picks the greatest description in string order as the single text for the
                // group.
                _decricaoCredito.Value = registro.Max(c => c.DescricaoCredito);

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {

        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {

        }
    }
}
