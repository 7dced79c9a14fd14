/*
 * Writes the Dmed header record: the constructor registers six fields, and Append fills them from
 * the store's period and layout, writes the header line, then appends each movement record in list
 * order.
 */
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Dmed.Layout.Registos
{
    public class PrincipalDmed : RegistroDmed
    {
        private readonly IDmedStore _DmedStore;
        private readonly List<IRegistroMovimentoDmed> _movimentoDmeds;

        private readonly Alpha _Dmed = new Alpha("Dmed", 4, false, false);
        private readonly NumericoAnoDmed _anoReferencia = new NumericoAnoDmed("Ano Referencia", true);
        private readonly NumericoAnoDmed _anoCalendario = new NumericoAnoDmed("Ano Calendario", true);
        private readonly Alpha _retificadora = new Alpha("Retificadora", 255, false, false);
        private readonly Alpha _recibo = new Alpha("Recibo", 255, false, false);
        private readonly Alpha _codigo = new Alpha("Codigo Layout", 255, false, false);
        public PrincipalDmed(IDmedStore DmedStore, List<IRegistroMovimentoDmed> movimentoDmeds)
        {
            _DmedStore = DmedStore;
            _movimentoDmeds = movimentoDmeds;
            AddFields();
            _Dmed.Value = "Dmed";
            // The movement records are also registered as child records, while Append writes them
            // itself from _movimentoDmeds.
            AddRecords(movimentoDmeds.ToList<IRegistroDmed>());
        }

        private void AddFields()
        {
            AddField(_Dmed);
            AddField(_anoReferencia);
            AddField(_anoCalendario);
            AddField(_retificadora);
            AddField(_recibo);
            AddField(_codigo);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var periodo = _DmedStore.DmedPeriodo;

            // The reference year is one year after the period start, while the calendar year below
            // is the start itself.
            _anoReferencia.Value = periodo.DataInicio.AddYears(1);
            _anoCalendario.Value = periodo.DataInicio;
            _retificadora.Value = periodo.Retificadora.TrueOrFalse();
            // A receipt number is written only for a rectifying declaration; otherwise the field
            // is set empty.
            _recibo.Value = periodo.Retificadora ? periodo.NumeroReciboEntrega : string.Empty;
            _codigo.Value = _DmedStore.Layout;

            // The header line is written before any movement line.
            AppendLine(stringBuilder);
            foreach (var registroMovimentoDmed in _movimentoDmeds)
            {
                ((IRegistroDmed)registroMovimentoDmed).Append(stringBuilder);
            }
        }
    }
}
