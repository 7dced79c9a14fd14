/*
 * Writes the DIME record "24" lines from the movements held in a shared store. The constructor
 * adds three reusable fields, quadro, item and total value, in that order. Append then loops over
 * a fixed list of fifteen Totalizador codes in enum order. For each code it overwrites the three
 * field values and writes one line. Entry codes sum a property over the entry movements, and exit
 * codes sum one over the exit movements. No line is written when the store has no movement, and
 * the overload that takes its own movement list throws.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro24 : RegistroDime, IRegistroMovimentoDime
    {
        /// <summary>
        /// The store supplies both the no-movement check and the movement list that every total is
        /// summed from.
        /// </summary>
        private readonly IDimeStore _dimeStore;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _item = new NumericoCodigoIdentificacaoDmaBa("item", 3);
        /// <summary>
        /// Left null for any line whose sum is zero or negative, and set to the sum only when that
        /// sum is positive.
        /// </summary>
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        public Registro24(IDimeStore dimeStore) : base("24")
        {
            _dimeStore = dimeStore;

            // The fields are added in the order quadro, item, value. These same three instances
            // are overwritten for each line that Append writes.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Returning here writes no lines at all for this record, not even lines with empty
            // values.
            if (_dimeStore.NaoPossuiMovimento())
                return;

            // ToList runs the filter once, so the repeated Sum calls in the switch enumerate a
            // stored list rather than re-running the filter each time.
            var entradas = _dimeStore.Movimentos
                .SomenteEntradas()
                .ToList();

            var saidas = _dimeStore.Movimentos
                .SomenteSaidas()
                .ToList();

            // The order of this array fixes the output order: codes 10, 20, 30, 40, 50, 53, 54 and
            // 57 for entries, then 60 through 104 for exits.
            var totalizador = new[]
            {
                new Totalizacao<Detalhamento<Totalizador>[]>(new[]
                {
                    new Detalhamento<Totalizador>(Totalizador.ValorContabilEntradas),
                    new Detalhamento<Totalizador>(Totalizador.BaseCalculoEntradas),
                    new Detalhamento<Totalizador>(Totalizador.ValorIcmsEntradas),
                    new Detalhamento<Totalizador>(Totalizador.ValorIsentasEntradas),
                    new Detalhamento<Totalizador>(Totalizador.ValorOutrasEntradas),
                    new Detalhamento<Totalizador>(Totalizador.BaseIcmsStEntradas),
                    new Detalhamento<Totalizador>(Totalizador.ValorIcmsStEntradas),
                    new Detalhamento<Totalizador>(Totalizador.ValorAliquotaEntradas),
                    new Detalhamento<Totalizador>(Totalizador.ValorContabilSaidas),
                    new Detalhamento<Totalizador>(Totalizador.BaseIcmsSaidas),
                    new Detalhamento<Totalizador>(Totalizador.ValorIcmsSaidas),
                    new Detalhamento<Totalizador>(Totalizador.ValorIsentasSaidas),
                    new Detalhamento<Totalizador>(Totalizador.ValorOutrasSaidas),
                    new Detalhamento<Totalizador>(Totalizador.BaseIcmsStSaidas),
                    new Detalhamento<Totalizador>(Totalizador.ValorIcmsStSaidas)
                })
            }.FirstOrDefault();

            if (totalizador == null)
                return;

            foreach (var detalhamento in totalizador.Detalhamentos)
            {
                // Every line of this record carries the same quadro, "03".
                _quadro.Value = "03";
                // The item field receives the enum itself, so for example BaseIcmsStEntradas is
                // written as item 53.
                _item.Value = detalhamento.TipoValor;
                // Resetting here stops a total from the previous code leaking into a line whose
                // own sum is not positive.
                _valorTotal.Value = null;

                // Each case sums once to test and again to assign. For example, entry
                // ValorContabil values of 100.50 and -20.00 give 80.50, which is assigned. A sum
                // of 0 leaves the value null.
                switch (detalhamento.TipoValor)
                {
                    case Totalizador.ValorContabilEntradas:
                        if (entradas.Sum(c => c.ValorContabil) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.ValorContabil);
                        break;
                    case Totalizador.BaseCalculoEntradas:
                        if (entradas.Sum(c => c.BaseIcms) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.BaseIcms);
                        break;
                    case Totalizador.ValorIcmsEntradas:
                        if (entradas.Sum(c => c.ValorIcms) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.ValorIcms);
                        break;
                    case Totalizador.ValorIsentasEntradas:
                        if (entradas.Sum(c => c.ValorIcsmIsentas) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.ValorIcsmIsentas);
                        break;
                    case Totalizador.ValorOutrasEntradas:
                        if (entradas.Sum(c => c.ValorIcmsOutras) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.ValorIcmsOutras);
                        break;
                    case Totalizador.BaseIcmsStEntradas:
                        if (entradas.Sum(c => c.BaseIcmsSt) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.BaseIcmsSt);
                        break;
                    case Totalizador.ValorIcmsStEntradas:
                        if (entradas.Sum(c => c.ValorIcmsSt) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.ValorIcmsSt);
                        break;
                    // For this code the summed property is ValorICMSDif, not an aliquot value.
                    case Totalizador.ValorAliquotaEntradas:
                        if (entradas.Sum(c => c.ValorICMSDif) > 0)
                            _valorTotal.Value = entradas.Sum(c => c.ValorICMSDif);
                        break;
                    // From here on, every case sums over the exit list instead of the entry list.
                    case Totalizador.ValorContabilSaidas:
                        if (saidas.Sum(c => c.ValorContabil) > 0)
                            _valorTotal.Value = saidas.Sum(c => c.ValorContabil);
                        break;
                    case Totalizador.BaseIcmsSaidas:
                        if (saidas.Sum(c => c.BaseIcms) > 0)
                            _valorTotal.Value = saidas.Sum(c => c.BaseIcms);
                        break;
                    case Totalizador.ValorIcmsSaidas:
                        if (saidas.Sum(c => c.ValorIcms) > 0)
                            _valorTotal.Value = saidas.Sum(c => c.ValorIcms);
                        break;
                    case Totalizador.ValorIsentasSaidas:
                        if (saidas.Sum(c => c.ValorIcsmIsentas) > 0)
                            _valorTotal.Value = saidas.Sum(c => c.ValorIcsmIsentas);
                        break;
                    case Totalizador.ValorOutrasSaidas:
                        if (saidas.Sum(c => c.ValorIcmsOutras) > 0)
                            _valorTotal.Value = saidas.Sum(c => c.ValorIcmsOutras);
                        break;
                    case Totalizador.BaseIcmsStSaidas:
                        if (saidas.Sum(c => c.BaseIcmsSt) > 0)
                            _valorTotal.Value = saidas.Sum(c => c.BaseIcmsSt);
                        break;
                    case Totalizador.ValorIcmsStSaidas:
                        if (saidas.Sum(c => c.ValorIcmsSt) > 0)
                            _valorTotal.Value = saidas.Sum(c => c.ValorIcmsSt);
                        break;
                }

                // A line is written for every code, including those whose value stayed null, so
                // Append always writes fifteen lines once movement exists.
                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// This list-taking overload always throws NotSupportedException, so callers must use the
        /// single-argument Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }

        #region Enumeradores

        /// <summary>
        /// The numeric values of this enum are the item codes written on each line. They are not
        /// consecutive, so any new member must take the exact code it is to print.
        /// </summary>
        public enum Totalizador
        {
            ValorContabilEntradas = 10,
            BaseCalculoEntradas = 20,
            ValorIcmsEntradas = 30,
            ValorIsentasEntradas = 40,
            ValorOutrasEntradas = 50,
            BaseIcmsStEntradas = 53,
            ValorIcmsStEntradas = 54,
            ValorAliquotaEntradas = 57,
            ValorContabilSaidas = 60,
            BaseIcmsSaidas = 70,
            ValorIcmsSaidas = 80,
            ValorIsentasSaidas = 90,
            ValorOutrasSaidas = 100,
            BaseIcmsStSaidas = 103,
            ValorIcmsStSaidas = 104
        }

        #endregion
    }
}
