/*
 * Builds the entradas lines of the DIAP file from a list of movements. The two-argument Append
 * stores the list, and the override filters it with SomenteEntradas and SomenteSemEstados("EX")
 * and groups it by state and CFOP. For each group it sets the nine fields registered in the
 * constructor and writes one line through AppendLine.
 */
using System.Linq;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using System.Collections.Generic;

namespace GaldeZa.DI.DIAP.Registros
{
    public class Entradas : RegistroDiap, IRegistroMovimentoDiap
    {
        private AlphaGiaSp _cfop = new AlphaGiaSp("Cfop", 5, false);
        private AlphaGiaSp _uf = new AlphaGiaSp("Uf", 2, false);
        private NumericoGiaSp _valorContabil = new NumericoGiaSp("Valor Contabil", 15, true, true, 2);
        private NumericoGiaSp _baseCalculo = new NumericoGiaSp("Base Calculo", 15, true, true, 2);
        private NumericoGiaSp _valorImposto = new NumericoGiaSp("Valor Imposto", 15, true, true, 2);
        private NumericoGiaSp _valorIsentas = new NumericoGiaSp("Valor Isentas", 15, true, true, 2);
        private NumericoGiaSp _valorOutras = new NumericoGiaSp("Valor Outras", 15, true, true, 2);
        private NumericoGiaSp _valorIpi = new NumericoGiaSp("Valor Ipi", 15, true, true, 2);
        private NumericoGiaSp _valorRetido = new NumericoGiaSp("Valor Retido", 15, true, true, 2);

        /// <summary>
        /// Only the two-argument Append sets this, and the override reads it, so that overload has
        /// to run first.
        /// </summary>
        private List<Movimento> _movimentos;

        public Entradas() : base("DIAPEN")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cfop);
            AddField(_uf);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_valorImposto);
            AddField(_valorIsentas);
            AddField(_valorOutras);
            AddField(_valorIpi);
            AddField(_valorRetido);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Each distinct (Estado, Cfop) pair gives one line, and movements that share both are
            // summed: two with ValorContabil 100 and 50 give one line of 150. Every pass
            // overwrites all fields before writing, so no value carries over from the previous
            // group.
            foreach (var grouping in _movimentos.SomenteEntradas().SomenteSemEstados("EX").GroupBy(c => new {c.Estado, c.Cfop}))
            {
                // decimal.Parse throws FormatException on a non-numeric Cfop. The "#,0" format
                // groups thousands with the current culture's separator, so "1102" becomes "1,102"
                // or "1.102".
                var cfop =
                    $"{decimal.Parse(grouping.Key.Cfop):#,0}";

                _cfop.Value = cfop;
                _uf.Value = grouping.Key.Estado;
                _valorContabil.Value = grouping.Sum(c => c.ValorContabil);
                _baseCalculo.Value = grouping.Sum(c => c.BaseIcms);
                _valorImposto.Value = grouping.Sum(c => c.ValorIcms);
                _valorIsentas.Value = grouping.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = grouping.Sum(c => c.ValorIcmsOutras);
                _valorIpi.Value = grouping.Sum(c => c.ValorIpi);
                _valorRetido.Value = grouping.Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
