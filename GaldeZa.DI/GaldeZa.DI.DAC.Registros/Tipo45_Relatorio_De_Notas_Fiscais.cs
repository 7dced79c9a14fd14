/*
 * Builds record type 45, reporting authorised fiscal document series, with one line per entry in
 * DocumentosFiscaisUtilizados of the IParametroDac given to the constructor. Each line copies the
 * authorisation number, model, series, sub-series and authorised number range from the entry. The
 * species and the cancelled-note count are fixed values. A null list writes nothing, and an empty
 * list also writes nothing because the loop never runs.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.SpedFiscal1700;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo45_Relatorio_De_Notas_Fiscais : RegistroDac
    {
        private readonly IParametroDac _parametroDac;

        private readonly NumericoDac _numeroAidf = new NumericoDac("NUMERO_AIDF", 11);
        private readonly AlphaDac _modelo = new AlphaDac("MODELO", 2);
        private readonly NumericoDac _especie = new NumericoDac("ESPECIE", 3);
        private readonly AlphaDac _serie = new AlphaDac("SERIE", 3);
        private readonly AlphaDac _subSerie = new AlphaDac("SUB_SERIE", 2);

        private readonly NumericoDac _inicioIntervaloNf = new NumericoDac("INICIO_INTERVALO_NF", 6);
        private readonly NumericoDac _fimIntervaloNf = new NumericoDac("FIM_INTERVALO_NF", 6);
        private readonly NumericoDac _quantidadeDeNotasCanceladas = new NumericoDac("QUANT_NOTAS_FISCAIS_CANCELADAS", 6);

        public Tipo45_Relatorio_De_Notas_Fiscais(IParametroDac parametroDac)
            : base("45")
        {
            AddFields();
            _parametroDac = parametroDac;
        }

        private void AddFields()
        {
            this.AddField(_numeroAidf);
            this.AddField(_modelo);
            this.AddField(_especie);
            this.AddField(_serie);
            this.AddField(_subSerie);
            this.AddField(_inicioIntervaloNf);
            this.AddField(_fimIntervaloNf);
            this.AddField(_quantidadeDeNotasCanceladas);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var listaDeDispositivos = _parametroDac.DocumentosFiscaisUtilizados;

            // Without this check, the foreach would throw on a null list.
            if (listaDeDispositivos == null)
                return;

            foreach (var item in listaDeDispositivos)
            {
                _numeroAidf.Value = item.NumeroAutorizacao;
                _modelo.Value = item.CodModeloSap;
                // Species is the same literal on every line, assigned as a string to a numeric
                // field.
                _especie.Value = "83";
                _serie.Value = item.SerieDoDispositivo;
                _subSerie.Value = item.SubSerieDoDispositivo;
                // The range start and end come straight from the authorised numbers, and nothing
                // here checks that the start is not above the end.
                _inicioIntervaloNf.Value = item.NumeroDispositivoAutorizadoInicial;
                _fimIntervaloNf.Value = item.NumeroDispositivoAutorizadoFinal;
                // Cancelled notes are always reported as zero and are not counted from any source.
                _quantidadeDeNotasCanceladas.Value = 0m;

                AppendLine(stringBuilder);
            }
        }
    }
}
