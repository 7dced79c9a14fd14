/*
 * Writes I399 process lines for entries handed down from I300, looking up each distinct process in
 * the store's referenced processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.IcmsIpi.Extentions;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.XmlNFe.Utils;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI399 : Registro, IRegistroFilho
    {
        private readonly IContribStore _contribStore;

        public RegistroI399(IContribStore contribStore) : base("I399")
        {
            _contribStore = contribStore;
            AddFields();
        }

        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, isFixed: true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, isFixed: true);


        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params dynamic[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<dynamic> movimentos)
        {

        }

        public void Append(IStringBuilder stringBuilder, List<dynamic> registros)
        {
            // An empty list writes nothing.
            if (registros.Count() == 0) return;

            // Cast throws InvalidCastException if any entry is not a PisCofinsI300.
            var lstPisCofinsI300 = registros.Cast<PisCofinsI300>().ToList();

            // Grouping by entity, process number and process type means duplicate entries for the
            // same process produce a single line.
            var movimentos = lstPisCofinsI300.GroupBy(c => new { c.EntidadeId, c.NumeroProcesso, c.TipoProcessoId });

            foreach (var movimento in movimentos)
            {
                // SingleOrDefault throws if the store holds more than one matching process; with
                // no match the group is skipped and no line is written.
                var processoReferenciado = _contribStore.ProcessoReferenciados.SingleOrDefault(c => c.EntidadeId == movimento.Key.EntidadeId && c.NumeroProcesso == movimento.Key.NumeroProcesso && c.TipoProcessoId == movimento.Key.TipoProcessoId);

                if (processoReferenciado != null)
                {
                    // Both values come from the stored process, not from the entry.
                    _indicadorOrigemProcesso.Value = processoReferenciado.TipoProcessoId;
                    _numeroProcesso.Value = processoReferenciado.NumeroProcesso;

                    AppendLine(stringBuilder);
                }

            }
        }
    }
}
