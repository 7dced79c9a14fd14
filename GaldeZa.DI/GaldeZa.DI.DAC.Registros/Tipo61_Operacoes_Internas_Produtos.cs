/*
 * Writes the type "61" record of the DAC output. When the injected parameters give an annual
 * periodicity, Append sets all four numeric fields to zero and emits one line through the
 * inherited AppendLine; for any other periodicity it writes nothing. The constructor registers the
 * fields once, in the order they are added.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using System;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo61_Operacoes_Internas_Produtos : RegistroDacWithDefaults
    {
        readonly IParametroDac _parametroDac;
        readonly NumericoDac _municipio = new("NUMERO_AIDF", 6, true, true, 0);
        readonly NumericoDac _codigoProduto = new("CODIGO_PRODUTO", 3, true, true, 0);
        readonly NumericoDac _quantidade = new("QUANTIDADE_PRODUTOS", 14, true, true, 0);
        readonly NumericoDac _valor = new("VALOR_TOTAL_PRODUTO", 14, true, true, 2);

        public Tipo61_Operacoes_Internas_Produtos(IParametroDac parametroDac)
            : base("61")
        {
            AddFields();
            _parametroDac = parametroDac;
        }

        private void AddFields()
        {
            AddField(_municipio);
            AddField(_codigoProduto);
            AddField(_quantidade);
            AddField(_valor);
        }

        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
            // Non-annual runs leave the builder untouched, so this record appears only in annual
            // output.
            if (_parametroDac.Periodicidade != PeriodicidadeDacEnum.Anual) return;

            var resumoApuracaoIcms = ParametroDac.ResumoApuracaoIcms;

            // Each call resets every value to zero before writing.
            _municipio.Value = 0;
            _codigoProduto.Value = 0;
            _quantidade.Value = 0;
            _valor.Value = 0;

            AppendLine(stringBuilder);
        }
    }
}
