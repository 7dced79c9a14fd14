using System.Linq;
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
            // This reads the second element that C460 passes. GetValue throws
            // IndexOutOfRangeException if the key has fewer than two elements.
            var reducao = chaveRegistroSuperior.GetValue(1) as ReducaoZ;
            if (reducao == null)
                return;

            // One line is written per distinct Serial and ChaveNfe pair in Movimentos.
            foreach (var cupom in _fiscalStore.Movimentos.GroupBy(c => new { c.Serial, c.ChaveNfe }))
            {
                _chaveCupom.Value = cupom.Key.ChaveNfe;
                _numContadorCupom.Value = reducao.CooFinal;
                AppendLine(stringBuilder);
            }
        }
    }
}
