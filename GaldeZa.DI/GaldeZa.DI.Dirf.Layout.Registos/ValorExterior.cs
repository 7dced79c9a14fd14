/*
 * Writes one VRPDE line per movement, carrying retention date, revenue code, income type, base
 * amount, tax amount and taxation form. The list overload keeps the caller's list and runs the
 * parameterless Append. That method walks the list in date order and reuses the same field objects
 * for every line, overwriting their values each time.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class ValorExterior : RegistroDirf, IRegistroMovimentoDirf
    {
        /// <summary>
        /// Only the list overload assigns this. The parameterless Append reads it, so the field
        /// must be set first.
        /// </summary>
        private List<MovimentoDirf> _listReceitas;

        private readonly Alpha _registro;
        private readonly NumericoDataDirf _data;
        private readonly Alpha _codigoReceita;
        private readonly Numerico _tipoRendimento;
        private readonly NumericoRegistroDirf _rendimento;
        private readonly NumericoRegistroDirf _imposto;
        private readonly Numerico _formaTributacao;

        public ValorExterior()
        {
            _registro = new Alpha("VRPDE", 5, false, false, null);
            _data = new NumericoDataDirf("Data", true);
            _codigoReceita = new Alpha("Codigo da Receita", 4, false, false, null);
            _tipoRendimento = new Numerico("Tipo Rendimento", 3, true, false, 0);
            _rendimento = new NumericoRegistroDirf("Rendimento", 13, true, true, 2);
            _imposto = new NumericoRegistroDirf("Imposto", 13, true, true, 2);
            _formaTributacao = new Numerico("Forma de Tributacao", 2, true, false, 0);
            _registro.Value = "VRPDE";
            AddFields();
        }

        private void AddFields()
        {
            AddField(_registro);
            AddField(_data);
            AddField(_codigoReceita);
            AddField(_tipoRendimento);
            AddField(_rendimento);
            AddField(_imposto);
            AddField(_formaTributacao);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Sorted ascending by DtRetencao. Movements with the same date keep their list order
            // because OrderBy is stable. An empty list writes no lines.
            foreach (var movimentoDirf in _listReceitas.OrderBy(c => c.DtRetencao))
            {
                _data.Value = movimentoDirf.DtRetencao;
                _codigoReceita.Value = movimentoDirf.CodigoReceita;
                _tipoRendimento.Value = movimentoDirf.TipoRendimento;
                _rendimento.Value = movimentoDirf.BaseIr;
                _imposto.Value = movimentoDirf.TotalIr;
                // Every line carries the constant 10 here, whatever the movement holds.
                _formaTributacao.Value = 10;
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            _listReceitas = receitas;
            Append(stringBuilder);
        }

        /// <summary>
        /// Does nothing; lines come only from the other two overloads.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {
        }
    }
}
