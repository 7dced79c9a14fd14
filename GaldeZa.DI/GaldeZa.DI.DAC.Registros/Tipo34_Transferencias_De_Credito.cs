/*
 * Describes record type 34, a credit-transfer record. It has two yyyyMM period fields, a state
 * registration, a process number, a transfer value and a legal-provision text. The constructor
 * passes the type code to the base class and registers the six fields.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo34_Transferencias_De_Credito : RegistroDacWithDefaults
    {
        private readonly NumericoPeriodoDac _periodoInicial = new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");
        private readonly NumericoPeriodoDac _periodoFinal = new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        private readonly AlphaDac _inscricao_Estadual_Transferencia = new AlphaDac("INSC_ESTADUAL_TRANSFERENCIA", 9);
        private readonly AlphaDac _numeroProcesso = new AlphaDac("NUMERO_PROCESSO", 14);

        private readonly NumericoDac _valorTransferencia = new NumericoDac("VL_TRANSFERENCIA", 14, true, true, 2);
        private readonly AlphaDac _dispositivoLegal = new AlphaDac("DISPOSITIVO_LEGAL", 100);

        public Tipo34_Transferencias_De_Credito()
            : base("34")
        {
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_periodoInicial);
            this.AddField(_periodoFinal);
            this.AddField(_inscricao_Estadual_Transferencia);
            this.AddField(_numeroProcesso);
            this.AddField(_valorTransferencia);
            this.AddField(_dispositivoLegal);
        }

        /// <summary>
        /// The body is empty, so no field is assigned and nothing is written to the builder,
        /// whatever the fields hold or the caller passes.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
