/*
 * Writes one 1370 line per nozzle of the pump passed down as the first key. Each line holds the
 * nozzle number, the item code and the number of the tank linked to the nozzle. It has no
 * children. Each nozzle overwrites the three shared fields before AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.SpedFiscal1350;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1370 : Registro, IRegistroFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Numerico _numeroBico = new Numerico("NUM_BICO", 3, true, false, 0);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Alpha _numeroTanque = new Alpha("NUM_TANQUE", 3);

        public Registro1370() : base("1370")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroBico);
            AddField(_codigoItem);
            AddField(_numeroTanque);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With an empty key array, or a first key that is not a Bomba1350, the cast yields
            // null and no nozzle lines are written.
            var bomba = chaveRegistroSuperior.FirstOrDefault() as Bomba1350;
            if (bomba == null)
                return;

            Append(stringBuilder, bomba.BicoDaBomba1370S);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Only a List<BicoDaBomba1370> passes the `as` test. Null, or a different collection
            // type, writes nothing.
            var bicosDaBomba = registros as List<BicoDaBomba1370>;

            if (bicosDaBomba == null)
                return;

            foreach (var bicoDaBomba in bicosDaBomba)
            {
                _numeroBico.Value = bicoDaBomba.NumeroDoBico;
                _codigoItem.Value = bicoDaBomba.ItemCode;
                _numeroTanque.Value = bicoDaBomba.NumeroDoTanque;

                AppendLine(stringBuilder);
            }
        }
    }
}
