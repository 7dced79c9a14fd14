/*
 * Builds record type 46, the cancelled fiscal notes report, as exactly one line per Append call
 * with every field set to zero. No field takes its value from ParametroDac or its summary, so the
 * line is identical for any input.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Extenstions;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo46_Relatorio_De_Notas_Fiscais_Canceladas : RegistroDacWithDefaults
    {
        private readonly NumericoDac _numeroAidf = new NumericoDac("NUMERO_AIDF", 11);

        private readonly AlphaDac _modelo = new AlphaDac("MODELO", 2);
        private readonly NumericoDac _especie = new NumericoDac("ESPECIE", 3);
        private readonly AlphaDac _serie = new AlphaDac("SERIE", 3);
        private readonly AlphaDac _subSerie = new AlphaDac("SUB_SERIE", 2);

        private readonly NumericoDac _inicioIntervaloNf = new NumericoDac("INICIO_INTERVALO_NF", 6);
        private readonly NumericoDac _fimIntervaloNf = new NumericoDac("FIM_INTERVALO_NF", 6);



        public Tipo46_Relatorio_De_Notas_Fiscais_Canceladas(IParametroDac parametroDac)
            : base("46")
        {
            AddFields();
        }

        private void AddFields()
        {
            // Seven fields are registered; unlike record 45, there is no cancelled-count field.
            this.AddField(_numeroAidf);
            this.AddField(_modelo);
            this.AddField(_especie);
            this.AddField(_serie);
            this.AddField(_subSerie);

            this.AddField(_inicioIntervaloNf);
            this.AddField(_fimIntervaloNf);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametroDac = ParametroDac;
            var resumoApuracaoIcms = parametroDac.ResumoApuracaoIcms;

            // The text fields for model, series and sub-series also receive the number zero rather
            // than an empty string. Their written form depends on how AlphaDac turns the value 0
            // into text.
            _numeroAidf.Value = 0;
            _modelo.Value = 0;
            _especie.Value = 0;
            _serie.Value = 0;
            _subSerie.Value = 0;
            _inicioIntervaloNf.Value = 0;
            _fimIntervaloNf.Value = 0;

            AppendLine(stringBuilder);
        }
    }
}
