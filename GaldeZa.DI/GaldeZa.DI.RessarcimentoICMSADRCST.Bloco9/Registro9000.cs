/*
 * Writes the single 9000 totals line. Append sums the TotalCampo entries the store collected under
 * F07, F08, H06 and L04 and sets the seven fields from them, with the 1400 field and both FECOP
 * fields fixed at zero. The F07 minus F08 balance is split into an amount to recover and an amount
 * to complement, so at most one of them is nonzero.
 */
using System;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco9
{
    public class Registro9000 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;

        private readonly Numerico _reg1200_ICMSST_Recuperar_Ressarcir = new Numerico("REG1200_ICMSST_RECUPERAR_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _reg1200_ICMSST_Complementar = new Numerico("REG1200_ICMSST_COMPLEMENTAR", 1, true, false, 2);
        private readonly Numerico _reg1300_ICMSST_Recuperar_Ressarcir = new Numerico("REG1300_ICMSST_RECUPERAR_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _reg1400_ICMSST_Recuperar_Ressarcir = new Numerico("REG1400_ICMSST_RECUPERAR_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _reg1500_ICMSST_Recuperar_Ressarcir = new Numerico("REG1500_ICMSST_RECUPERAR_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _reg9000_FECOP_Ressarcir = new Numerico("REG9000_FECOP_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _reg9000_FECOP_Complementar = new Numerico("REG9000_FECOP_COMPLEMENTAR", 1, true, false, 2);

        public Registro9000(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore)
            : base("9000")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;

            NotIncludeLineDelimiter = true;

            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_reg1200_ICMSST_Recuperar_Ressarcir);
            AddField<Numerico>(_reg1200_ICMSST_Complementar);
            AddField<Numerico>(_reg1300_ICMSST_Recuperar_Ressarcir);
            AddField<Numerico>(_reg1400_ICMSST_Recuperar_Ressarcir);
            AddField<Numerico>(_reg1500_ICMSST_Recuperar_Ressarcir);
            AddField<Numerico>(_reg9000_FECOP_Ressarcir);
            AddField<Numerico>(_reg9000_FECOP_Complementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A positive balance goes to recover with complement 0; a negative balance goes to
            // complement as its absolute value with recover 0; zero leaves both at 0. E.g. F07 100
            // and F08 130 give -30, so recover is 0 and complement is 30.
            var totalF =
                _ressarcimentoADRCSTfiscalStore.TotalCampoF07.Sum(c => c.TotalCampo) -
                _ressarcimentoADRCSTfiscalStore.TotalCampoF08.Sum(c => c.TotalCampo);

            _reg1200_ICMSST_Recuperar_Ressarcir.Value = totalF < 0 ? 0.00m : totalF;
            _reg1200_ICMSST_Complementar.Value = totalF > 0 ? 0.00m : Math.Abs(totalF);
            // The 1300 and 1500 totals come straight from the H06 and L04 sums, with no netting.
            _reg1300_ICMSST_Recuperar_Ressarcir.Value = _ressarcimentoADRCSTfiscalStore.TotalCampoH06.Sum(c => c.TotalCampo);
            _reg1400_ICMSST_Recuperar_Ressarcir.Value = 0.0m;
            _reg1500_ICMSST_Recuperar_Ressarcir.Value = _ressarcimentoADRCSTfiscalStore.TotalCampoL04.Sum(c => c.TotalCampo);

            _reg9000_FECOP_Ressarcir.Value = 0.0m;
            _reg9000_FECOP_Complementar.Value = 0.0m;

            AppendLine(stringBuilder);
        }
    }
}
