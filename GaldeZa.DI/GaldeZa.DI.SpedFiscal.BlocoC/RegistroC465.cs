/*
 * Writes one C465 line per distinct access key among the ECF items passed by the parent record,
 * taking the counter from the reduction.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC465 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _chaveCupom = new Alpha("CHV_CFE", 44);
        private readonly Numerico _numContadorCupom = new Numerico("NUM_CCF", 6, true);

        public RegistroC465(IFiscalStore fiscalStore) :
            base("C465")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_chaveCupom);
            AddField(_numContadorCupom);
        }



        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Argument 0 must be the item sequence and argument 1 a ReducaoZ; with no reduction
            // nothing is written.
            var reducao = chaveRegistroSuperior.GetValue(1) as ReducaoZ;
            if (reducao == null)
                return;

            // Grouping by ChaveAcesso gives one line per key: five items sharing two keys produce
            // two lines.
            foreach (var cupom in ((IEnumerable<MovEcfItem>)chaveRegistroSuperior.GetValue(0)).GroupBy(c => c.ChaveAcesso))
            {
                _chaveCupom.Value = cupom.Key;
                // Every line gets the same reduction CooFinal.
                _numContadorCupom.Value = reducao.CooFinal;
                AppendLine(stringBuilder);
            }
        }
    }
}
