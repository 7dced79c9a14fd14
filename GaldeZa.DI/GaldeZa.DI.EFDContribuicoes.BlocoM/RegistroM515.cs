/*
 * Writes one M515 line for each detail item held by the PisCofinsM510 passed as the first key
 * argument. A single set of field objects is reused: their values are overwritten before each
 * line. The fields are registered once in the constructor, and that order is the order the columns
 * are emitted in.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Infra.Sped.Corp;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM515 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Numerico _valorCredito = new Numerico("DET_VALOR_AJ", 19, true, false);
        private readonly Alpha _cst = new Alpha("CST_PIS", 2, false, true);
        private readonly Numerico _baseCalculo = new Numerico("DET_BC_CRED", 19, true, false, 3);
        private readonly Numerico _aliquota = new Numerico("DET_ALIQ", 19, true, false, 4);
        private readonly NumericoData _dataOperacaoAjuste = new NumericoData("DT_OPER_AJ", true);
        private readonly Alpha _descricaoAjuste = new Alpha("DESC_AJ", 255, false, false);
        private readonly Alpha _contaContabil = new Alpha("COD_CTA", 255, false, false);
        private readonly Alpha _infoComplementar = new Alpha("INFO_COMPL", 255, false, false);

        public RegistroM515(IContribStore contribStore) : base("M515")
        {
            _storeContrib = contribStore;
            // Registration must happen during construction so that AppendLine has columns to write
            // on the first call to Append.
            AddiFields();
        }

        private void AddiFields()
        {
            // The order of these AddField calls fixes the column order of every M515 line, so
            // reordering them changes the output layout.
            AddField(_valorCredito);
            AddField(_cst);
            AddField(_baseCalculo);
            AddField(_aliquota);
            AddField(_dataOperacaoAjuste);
            AddField(_descricaoAjuste);
            AddField(_contaContabil);
            AddField(_infoComplementar);
        }

        /// <summary>
        /// Expects chaveRegistroSuperior[0] to be a PisCofinsM510. Any other object makes the `as`
        /// cast yield null, and reading RegistrosM515 then throws NullReferenceException.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var regm515 in (chaveRegistroSuperior[0] as PisCofinsM510).RegistrosM515)
            {
                // Every field is reassigned for each item, so no value from the previous item
                // carries into the next line.
                _valorCredito.Value = regm515.DetalhamentoValorCredito;
                _cst.Value = regm515.CST;
                _baseCalculo.Value = regm515.DetalhamentoBaseCalculo;
                _aliquota.Value = regm515.Aliquota;
                _dataOperacaoAjuste.Value = regm515.DataOperacaoAjuste;
                _descricaoAjuste.Value = regm515.DescricaoAjuste;
                _contaContabil.Value = regm515.ContaContabil;
                _infoComplementar.Value = regm515.InformacaoComplementar;
                // Emits a line built from the current field values. An empty RegistrosM515 list
                // produces no M515 lines.
                AppendLine(stringBuilder);
            }
        }
    }
}
