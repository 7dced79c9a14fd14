/*
 * Writes the RTIRF line: a fixed record tag, then twelve monthly totals of withheld income tax,
 * then a thirteenth amount field. The list overload of Append stores the caller's movements and
 * then runs the parameterless Append. That method sums TotalIr per calendar month into the monthly
 * fields and writes exactly one line. The parameterless overload depends on the list the other
 * overload stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class RegistroValorImposto : RegistroDirf, IRegistroMovimentoDirf
    {
        /// <summary>
        /// Only Append(stringBuilder, receitas) assigns this. The parameterless Append reads it, so
        /// the list overload must run first or the field is still null.
        /// </summary>
        private List<MovimentoDirf> _listReceitas;
        private readonly Alpha _registro;
        private readonly NumericoRegistroDirf _janeiro;
        private readonly NumericoRegistroDirf _fevereiro;
        private readonly NumericoRegistroDirf _marco;
        private readonly NumericoRegistroDirf _abril;
        private readonly NumericoRegistroDirf _maio;
        private readonly NumericoRegistroDirf _junho;
        private readonly NumericoRegistroDirf _julho;
        private readonly NumericoRegistroDirf _agosto;
        private readonly NumericoRegistroDirf _setembro;
        private readonly NumericoRegistroDirf _outubro;
        private readonly NumericoRegistroDirf _novembro;
        private readonly NumericoRegistroDirf _dezembro;
        private readonly NumericoRegistroDirf _decimo;

        public RegistroValorImposto()
        {
            _registro = new Alpha("RTIRF", 5, false, false, null);
            // All thirteen amount fields use the same width of 13 with 2 decimal places.
            _janeiro = new NumericoRegistroDirf("Janeiro", 13, true, true, 2);
            _fevereiro = new NumericoRegistroDirf("Fevereiro", 13, true, true, 2);
            _marco = new NumericoRegistroDirf("Março", 13, true, true, 2);
            _abril = new NumericoRegistroDirf("Abril", 13, true, true, 2);
            _maio = new NumericoRegistroDirf("Maio", 13, true, true, 2);
            _junho = new NumericoRegistroDirf("Junho", 13, true, true, 2);
            _julho = new NumericoRegistroDirf("Julho", 13, true, true, 2);
            _agosto = new NumericoRegistroDirf("Agosto", 13, true, true, 2);
            _setembro = new NumericoRegistroDirf("Setembro", 13, true, true, 2);
            _outubro = new NumericoRegistroDirf("Outubro", 13, true, true, 2);
            _novembro = new NumericoRegistroDirf("Novembro", 13, true, true, 2);
            _dezembro = new NumericoRegistroDirf("Dezembro", 13, true, true, 2);
            _decimo = new NumericoRegistroDirf("Decimo", 13, true, true, 2);
            // The tag is set once here and never reassigned, so every line this instance writes
            // starts with RTIRF.
            _registro.Value = "RTIRF";
            AddFields();
        }

        private void AddFields()
        {
            AddField(_registro);
            AddField(_janeiro);
            AddField(_fevereiro);
            AddField(_marco);
            AddField(_abril);
            AddField(_maio);
            AddField(_junho);
            AddField(_julho);
            AddField(_agosto);
            AddField(_setembro);
            AddField(_outubro);
            AddField(_novembro);
            AddField(_dezembro);
            AddField(_decimo);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Filters on calendar month only, not year, so movements from different years in the
            // list are added together. Movements whose TotalIr is zero or negative are excluded.
            // Example: March movements with TotalIr 10.00, 5.50 and -2.00 give 15.50.
            Func<int, decimal> totIrMes = (mes) =>
            {
                return _listReceitas
                    .Where(c => c.DtRetencao.Month.Equals(mes) && c.TotalIr > 0)
                    .Sum(c => c.TotalIr);
            };

            // The fields are overwritten on every call, so reusing the instance for another group
            // of movements replaces the previous totals before the next line is written.
            _janeiro.Value = totIrMes(1);
            _fevereiro.Value = totIrMes(2);
            _marco.Value = totIrMes(3);
            _abril.Value = totIrMes(4);
            _maio.Value = totIrMes(5);
            _junho.Value = totIrMes(6);
            _julho.Value = totIrMes(7);
            _agosto.Value = totIrMes(8);
            _setembro.Value = totIrMes(9);
            _outubro.Value = totIrMes(10);
            _novembro.Value = totIrMes(11);
            _dezembro.Value = totIrMes(12);
            // Writes one line per call, however many movements the list holds. An empty list gives
            // twelve zero totals, because Sum of nothing is 0.
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Entry point through IRegistroMovimentoDirf. It keeps a reference to the caller's list
        /// rather than a copy, then writes the line.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            _listReceitas = receitas;
            Append(stringBuilder);
        }

        /// <summary>
        /// Does nothing; output comes only from the other two overloads.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {
        }
    }
}
