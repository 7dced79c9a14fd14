/*
 * Writes the RTRT line: the record code followed by twelve monthly values and a final value. The
 * monthly values are rebuilt from the movements passed to Append(stringBuilder, receitas) each
 * time it is called. That overload stores the list, and the parameterless Append depends on it
 * having been stored first.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    /// <summary>Registro RTRT: rendimentos tributáveis (base do IR) do beneficiário, mês a mês.</summary>
    public class RegistroBaseCalculo : RegistroDirf, IRegistroMovimentoDirf
    {
        private List<MovimentoDirf> _listReceitas;
        private readonly Alpha _registro = new Alpha("RTRT", 4, false, false);
        private readonly NumericoRegistroDirf[] _meses = new NumericoRegistroDirf[12];
        private readonly NumericoRegistroDirf _decimo = new NumericoRegistroDirf("Decimo", 13, true, true, 2);

        public RegistroBaseCalculo()
        {
            _registro.Value = "RTRT";
            AddField(_registro);

            // Adds the twelve monthly fields after RTRT and before _decimo, in month order; index
            // 0 holds January.
            for (var mes = 0; mes < 12; mes++)
            {
                _meses[mes] = AddField(new NumericoRegistroDirf("Mes " + (mes + 1), 13, true, true, 2));
            }

            AddField(_decimo);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Each month sums BaseIr for the movements retained in that calendar month. Zero and
            // negative bases are left out, and the year is ignored. For example, two March
            // movements with 1000 and 500 give Mes 3 = 1500.
            for (var mes = 1; mes <= 12; mes++)
            {
                _meses[mes - 1].Value = _listReceitas
                    .Where(c => c.DtRetencao.Month == mes && c.BaseIr > 0)
                    .Sum(c => c.BaseIr);
            }

            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            _listReceitas = receitas;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {
        }
    }
}
