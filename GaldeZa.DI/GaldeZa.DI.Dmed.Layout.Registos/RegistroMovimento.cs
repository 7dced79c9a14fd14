/*
 * Writes one RPPSS line for each distinct pair of CPF and name among the period's movements. Each
 * line carries the total ValorPago of that pair. The same field objects are reused for every line,
 * and their values are overwritten before each AppendLine.
 */
using System.Linq;
using System.Collections.Generic;

using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dmed.Layout.Registos
{
    public class RegistroMovimento : RegistroDmed, IRegistroMovimentoDmed
    {
        private readonly IDmedStore _DmedStore;
        private readonly Alpha _respo = new Alpha("Respo", 5, false, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("CPF", 11, true);
        private readonly Alpha _nome = new Alpha("NOME", 60, false, true);
        private readonly NumericoRegistroDmed _valorPago = new NumericoRegistroDmed("ValorPago", 13, true, true, 2);

        public RegistroMovimento(IDmedStore DmedStore)
        {
            _DmedStore = DmedStore;
            AddFields();
            _respo.Value = "RPPSS";
        }

        private void AddFields()
        {
            AddField(_respo);
            AddField(_cpf);
            AddField(_nome);
            AddField(_valorPago);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // The movements are sorted by CPF before grouping. GroupBy keeps the order in which
            // each key first appears, so the lines come out in CPF order. One CPF listed under two
            // different names produces two separate lines.
            var movimentoGrupo = _DmedStore.DmedPeriodo.DmedMovimentos
                .OrderBy(c => c.Cpf).ToList()
                .GroupBy(c => new { c.Cpf, c.Nome });

            foreach (var movimento in movimentoGrupo)
            {
                _cpf.Value = movimento.Key.Cpf.NoSimbols().NoSpaces();
                // Apostrophes are removed from the name, along with symbols and accents, and the
                // name is then upper-cased.
                _nome.Value = movimento.Key.Nome.NoSimbols().RemoverAcentos().Replace("'", "").ToUpper();
                // Payments of 100.50 and 49.50 sum to 150.00, which the two-decimal numeric field
                // writes as 15000.
                _valorPago.Value = movimento.Sum(c => c.ValorPago);

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// The movement list passed in is ignored. The lines always come from the store's period.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovimentoDmed> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
