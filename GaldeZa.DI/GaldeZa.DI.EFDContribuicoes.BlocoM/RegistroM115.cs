/*
 * Writes one M115 detail line for each item in the parent M110's RegistrosM115, in list order. It
 * is driven by RegistroM110, which passes each adjustment item as the first key, so its lines
 * follow that adjustment's M110 line. It fills eight field objects per item and has no children of
 * its own.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM115 : Registro, IRegistro
    {
        readonly Numerico _valorCredito = new Numerico("DET_VALOR_AJ", 19);
        readonly Alpha _cst = new Alpha("CST_PIS", 2, false, true);
        readonly Numerico _baseCalculo = new Numerico("DET_BC_CRED", 19, true, false, 3);
        readonly Numerico _aliquota = new Numerico("DET_ALIQ", 19, true, false, 4);
        readonly NumericoData _dataOperacaoAjuste = new NumericoData("DT_OPER_AJ", true);
        readonly Alpha _descricaoAjuste = new Alpha("DESC_AJ", 255, false, false);
        readonly Alpha _contaContabil = new Alpha("COD_CTA", 255, false, false);
        readonly Alpha _infoComplementar = new Alpha("INFO_COMPL", 255, false, false);

        readonly IContribStore _storeContrib;

        public RegistroM115(IContribStore contribStore) : base("M115")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        void AddiFields()
        {
            AddField(_valorCredito);
            AddField(_cst);
            AddField(_baseCalculo);
            AddField(_aliquota);
            AddField(_dataOperacaoAjuste);
            AddField(_descricaoAjuste);
            AddField(_contaContabil);
            AddField(_infoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A key that is not a PisCofinsM110 makes the `as` cast yield null and the loop throw.
            // The explicit loop type casts every element, so an element of any other type throws
            // InvalidCastException. An empty list writes nothing.
            foreach (PisCofinsM115 m115 in (chaveRegistroSuperior[0] as PisCofinsM110).RegistrosM115)
            {
                _valorCredito.Value = m115.DetalhamentoValorCredito;
                // The CST is written as text through a two-character Alpha field rather than a
                // Numerico.
                _cst.Value = m115.CST;
                _baseCalculo.Value = m115.DetalhamentoBaseCalculo;
                _aliquota.Value = m115.Aliquota;
                _dataOperacaoAjuste.Value = m115.DataOperacaoAjuste;
                _descricaoAjuste.Value = m115.DescricaoAjuste;
                _contaContabil.Value = m115.ContaContabil;
                _infoComplementar.Value = m115.InformacaoComplementar;
                // Each line is written before the next item overwrites the shared field objects.
                AppendLine(stringBuilder);
            }
        }
    }
}
