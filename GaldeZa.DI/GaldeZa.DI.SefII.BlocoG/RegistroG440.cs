/*
 * Writes one G440 line for each entry of the store's ResumoApuracaoIcmsDetalhe, copying the state,
 * obligation code, revenue code, amount and due date from that entry. The movimentos argument is
 * not used, and when there are no entries no lines are written. The field objects are reused on
 * every pass of the loop, so each line is written right after its values are set.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG440 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Alpha _unidadeFederacao = new Alpha("UF_OR", 2, false, false, null);
        private readonly Numerico _codIcms = new Numerico("COD_OR", 3, true, false, 0);
        private readonly Numerico _peridoReferencia = new Numerico("PER_REF", 6, true, false, 0);
        private readonly Numerico _codReceita = new Numerico("COD_REC", 1, true, false, 0);
        private readonly Numerico _valorIcmsRecolher = new Numerico("VL_ICMS_REC", 1, false, false, 2);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VCTO", true);

        public RegistroG440(IStoreSef storeSef) : base("G440")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_unidadeFederacao);
            AddField(_codIcms);
            AddField(_peridoReferencia);
            AddField(_codReceita);
            AddField(_valorIcmsRecolher);
            AddField(_dataVencimento);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var apuracao in _storeSef.ResumoApuracaoIcmsDetalhe)
            {
                _unidadeFederacao.Value = apuracao.UF;
                _codIcms.Value = apuracao.CodigoObrigacao;
                // Every line gets the same reference period: DataFinal formatted as a two-digit
                // month followed by a four-digit year.
                _peridoReferencia.Value = _storeSef.DataFinal.ToString("MMyyyy");
                _codReceita.Value = apuracao.CodigoReceita;
                _valorIcmsRecolher.Value = apuracao.ValorRecolher;
                // Date removes any time of day from the due date before it is assigned.
                _dataVencimento.Value = apuracao.DataVencimentoObrigacao.Date;

                AppendLine(stringBuilder);
            }
        }
    }
}
