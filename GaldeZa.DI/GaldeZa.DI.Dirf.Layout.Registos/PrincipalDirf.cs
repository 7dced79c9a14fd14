/*
 * Writes the top record of a DIRF output and then drives the movement records beneath it. The
 * constructor registers the header fields, fixes the first one to "DIRF" and hands the movement
 * records to the base through AddRecords. Append fills the year, rectification and layout fields
 * from the shared IDirfStore, writes the header line, and then calls each movement record's
 * parameterless Append in list order.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class PrincipalDirf : RegistroDirf
    {
        private readonly IDirfStore _dirfStore;

        private readonly List<IRegistroMovimentoDirf> _movimentoDirfs;

        private readonly Alpha _dirf = new ("Dirf", 4, false, false);

        private readonly NumericoAnoDirf _anoReferencia = new ("Ano Referencia", true);

        private readonly NumericoAnoDirf _anoCalendario = new ("Ano Calendario", true);
        
        private readonly Alpha _retificadora = new("Retificadora", 255, false, false);
        
        private readonly Alpha _recibo = new("Recibo", 255, false, false);
        
        private readonly Alpha _codigo = new("Codigo Layout", 255, false, false);

        /// <summary>
        /// The same list is kept for Append and registered as child records, so its order decides
        /// the order of the records after the header.
        /// </summary>
        public PrincipalDirf(IDirfStore dirfStore, List<IRegistroMovimentoDirf> movimentoDirfs)
        {
            _dirfStore = dirfStore;
            _movimentoDirfs = movimentoDirfs;

            AddFields();

            _dirf.Value = "DIRF";

            AddRecords(movimentoDirfs.ToList<IRegistroDirf>());
        }

        private void AddFields()
        {
            AddField(_dirf);
            AddField(_anoReferencia);
            AddField(_anoCalendario);
            AddField(_retificadora);
            AddField(_recibo);
            AddField(_codigo);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var dirfPeriodo = _dirfStore.DirfPeriodo;

            // When AnoReferenciaAtual is false, the reference year is one year after the period
            // start, e.g. a start in year N gives reference year N+1. The layout code below is
            // looked up with this same value.
            var anoReferencia = _dirfStore.AnoReferenciaAtual ? dirfPeriodo.DataInicio : dirfPeriodo.DataInicio.AddYears(1);

            _anoReferencia.Value = anoReferencia;
            _anoCalendario.Value = dirfPeriodo.DataInicio;
            _retificadora.Value = dirfPeriodo.Retificadora.TrueOrFalse();
            _recibo.Value = string.Empty;
            _codigo.Value = _dirfStore.ObterLayoutPorAnoReferencia(anoReferencia);

            AppendLine(stringBuilder);

            foreach (IRegistroDirf movimentoDirf in _movimentoDirfs)
            {
                movimentoDirf.Append(stringBuilder);
            }

        }

        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {

        }
    }
}
