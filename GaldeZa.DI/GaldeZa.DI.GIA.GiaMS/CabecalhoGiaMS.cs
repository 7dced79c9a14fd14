/*
 * Builds the GIA-MS header record, code "00", from nine fields that describe a substitution. Only
 * when ParametroGiaMs.TipoGia is Retificadora does Append copy values from ParametroGiaMs into
 * those fields. Every call then writes the line through the inherited AppendLine.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class CabecalhoGiaMS : RegistroGiaMs
    {
        /// <summary>
        /// The single-digit type and code fields all use (1, true, true, 0), while the year and
        /// month fields use dedicated field types that take only a key and a flag.
        /// </summary>
        private readonly NumericoGiaMs _tipoGiaSubstituta = new NumericoGiaMs("Gia_TipoGiaSubstituta", 1, true, true, 0);
        private readonly NumericoAnoGiaMs _anoGiaSubstituida = new NumericoAnoGiaMs("Gia_AnoSubstituida", true);
        private readonly NumericoMesGiaMs _mesGiaISubstituida = new NumericoMesGiaMs("Gia_MesISubstituida", true);
        private readonly NumericoMesGiaMs _mesGiaFSubstituida = new NumericoMesGiaMs("Gia_MesFSubstituida", true);
        private readonly NumericoGiaMs _tipoGiaSubstituida = new NumericoGiaMs("Gia_TipoGiaSubstituida", 1, true, true, 0);
        private readonly NumericoGiaMs _formaEntradaGiaSubst = new NumericoGiaMs("Gia_TipoFormaSubstituida", 1, true, true, 0);
        private readonly NumericoAnoGiaMs _anoMudanca = new NumericoAnoGiaMs("Gia_AnoMudanca", true);
        private readonly NumericoMesGiaMs _mesMudanca = new NumericoMesGiaMs("Gia_MesMudanca", true);
        private readonly NumericoGiaMs _codigoJustificativa = new NumericoGiaMs("Justif_Codigo", 1, true, true, 0);

        /// <summary>
        /// The base receives "00", and registration happens here so the fields are in place before
        /// Append.
        /// </summary>
        public CabecalhoGiaMS() : base("00")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<NumericoGiaMs>(_tipoGiaSubstituta);
            AddField<NumericoAnoGiaMs>(_anoGiaSubstituida);
            AddField<NumericoMesGiaMs>(_mesGiaISubstituida);
            AddField<NumericoMesGiaMs>(_mesGiaFSubstituida);
            AddField<NumericoGiaMs>(_tipoGiaSubstituida);
            AddField<NumericoGiaMs>(_formaEntradaGiaSubst);
            AddField<NumericoAnoGiaMs>(_anoMudanca);
            AddField<NumericoMesGiaMs>(_mesMudanca);
            AddField<NumericoGiaMs>(_codigoJustificativa);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only this branch assigns values. For any other TipoGia nothing is set, so the fields
            // keep whatever Value they already hold on this instance.
            if (ParametroGiaMs.TipoGia == TabelasExternasGiaMs.TipoGiaEnum.Retificadora)
            {
                // The year comes from DataFinal alone. For example, if DataInicial falls in one
                // year and DataFinal in the next, the later year is written.
                _anoGiaSubstituida.Value = ParametroGiaMs.DataFinal.Year;
                _tipoGiaSubstituta.Value = ParametroGiaMs.TipoGiaSubstituta;
                // The two month fields receive the DataInicial and DataFinal values themselves,
                // while the year field above gets DataFinal.Year as a number.
                _mesGiaISubstituida.Value = ParametroGiaMs.DataInicial;
                _mesGiaFSubstituida.Value = ParametroGiaMs.DataFinal;
                _tipoGiaSubstituida.Value = ParametroGiaMs.TipoGiaSubstituida;
                _formaEntradaGiaSubst.Value = ParametroGiaMs.TipoFormaEntradaGiaSubstituida;
                _anoMudanca.Value = ParametroGiaMs.AnoMudanca;
                _mesMudanca.Value = ParametroGiaMs.MesMudanca;
                _codigoJustificativa.Value = ParametroGiaMs.TipoCodigoJustificativa;
            }
            // Runs in both branches, so a header line is produced even when the substitution
            // fields were not filled.
            AppendLine(stringBuilder);
        }
    }
}
