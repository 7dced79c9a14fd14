/*
 * Writes one G430 line for each distinct adjustment code in the store's AjusteApuracaoIcms
 * entries, carrying the summed value for that code. The movimentos argument is not used.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG430 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Numerico _codigoAjusteApuracao = new Numerico("COD_AJ", 3, true, false, 0);
        private readonly Numerico _valor = new Numerico("VL_AJ", 1, false, false, 2);

        public RegistroG430(IStoreSef storeSef) : base("G430")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoAjusteApuracao);
            AddField(_valor);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Entries that share a code merge into one line, e.g. two entries of code 5 with 10
            // and 15 give a single line of 25. Lines follow the order in which each code first
            // appears, and an empty collection writes nothing.
            foreach (var grupo in _storeSef.AjusteApuracaoIcms.GroupBy(c => c.AjusteApuracao))
            {
                _codigoAjusteApuracao.Value = grupo.Key;
                _valor.Value = grupo.Sum(c => c.Valor);

                AppendLine(stringBuilder);
            }
        }
    }
}
