/*
 * Writes the type "62" record, which carries service code, total value and proportional cost.
 * Append emits one line only when the injected parameters give an annual periodicity, and every
 * field is zero. Other periodicities add nothing to the builder. The constructor registers the
 * four fields once, in declaration order, before the parameters are stored.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using System;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo62_Operacoes_Internas_De_Servidos : RegistroDacWithDefaults
    {
        readonly IParametroDac _parametroDac;
        readonly NumericoDac _municipio = new("NUMERO_AIDF", 6, true, true, 0);
        readonly NumericoDac _codigoServico = new("CODIGO_SERVICO", 3, true, true, 0);
        readonly NumericoDac _valor = new("VALOR_TOTAL_SERVICOS", 14, true, true, 2);
        readonly NumericoDac _custoProporcional = new("CUSTO_PROPORCIONAL_SERVICO", 14, true, true, 2);

        public Tipo62_Operacoes_Internas_De_Servidos(IParametroDac parametroDac)
            : base("62")
        {
            AddFields();
            _parametroDac = parametroDac;
        }

        private void AddFields()
        {
            AddField(_municipio);
            AddField(_codigoServico);
            AddField(_valor);
            AddField(_custoProporcional);
        }

        /// <summary>
        /// The parent-record key in chaveRegistroSuperior is not read, so the output line does not
        /// depend on the caller's key.
        /// </summary>
        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
            // Skips output entirely unless the declaration is annual.
            if (_parametroDac.Periodicidade != PeriodicidadeDacEnum.Anual) return;

            var resumoApuracaoIcms = ParametroDac.ResumoApuracaoIcms;

            // Each call resets every value to zero before writing.
            _municipio.Value = 0;
            _codigoServico.Value = 0;
            _valor.Value = 0;
            _custoProporcional.Value = 0;

            AppendLine(stringBuilder);
        }
    }
}
