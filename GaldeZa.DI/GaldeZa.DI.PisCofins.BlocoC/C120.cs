/*
 * Writes C120 import-document lines for the movements handed over by the parent record.
 * Append(stringBuilder, movimentos) stores the list and then runs the override. The override emits
 * lines only when every movement is an import. It groups the movements by import document type,
 * number and drawback number, and writes one line per group with the PIS and COFINS totals.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC120 : Registro, IRegistroMovimentoFilho
    {

        private List<Movimento> _movimentos;
        private readonly Alpha _tipoDocumento = new Alpha("COD_DOC_IMP", 255, false, true, null);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC_IMP", 255, false, true, null);
        private readonly Numerico _valorPis = new Numerico("VL_PIS_IMP", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS_IMP", 19, false, false, 2);
        private readonly Alpha _numeroDrawBack = new Alpha("NUM_DOC_IMP", 255, false, true, null);

        public RegistroC120() : base("C120")
        {
            AddField(_tipoDocumento);
            AddField(_numeroDocumento);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_numeroDrawBack);
        }

        /// <summary>
        /// This is the entry point for callers. The override reads _movimentos, which stays null
        /// until this method has run.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // One non-import movement suppresses every line. An empty list passes this check,
            // because TrueForAll is true on empty input, but then it forms no groups and writes
            // nothing.
            if (!_movimentos.TrueForAll(c => c.IsImportacao()))
                return;

            var grupoDocumento = _movimentos.GroupBy(c => new 
            { 
                c.TipoDocumentoImportacao, c.NumeroDocumentoImportacao, c.NumeroDrawBack
            });

            foreach (var grupo in grupoDocumento)
            {
                _tipoDocumento.Value = grupo.Key.TipoDocumentoImportacao;
                // Symbols and accents are removed only from the written value. Grouping uses the
                // raw number, so two raw numbers that differ only by an accent still produce two
                // lines.
                _numeroDocumento.Value = grupo.Key.NumeroDocumentoImportacao.NoSimbols().NoAccents();
                _numeroDrawBack.Value = grupo.Key.NumeroDrawBack;

                // The totals are summed per group. For example, a group with ValorPis of 10.00 and
                // 5.50 writes 15.50.
                _valorPis.Value = grupo.Sum(c => c.ValorPis);
                _valorCofins.Value = grupo.Sum(c => c.ValorCofins);

                AppendLine(stringBuilder);
            }
        }
    }
}
