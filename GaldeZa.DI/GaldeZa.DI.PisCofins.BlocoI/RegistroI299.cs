/*
 * Writes the I299 lines that reference a legal process for an I200 entry, driven by that entry's
 * I300 children. It takes the I200Id of the first I300 entry and collects I200 entries with that
 * Id from every I100 record in the store. The matches are grouped by entity, process number and
 * process type. One line is written per group that has a matching referenced process.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI299 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroI299(IContribStore contribStore) : base("I299")
        {
            _storeContrib = contribStore;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {

        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Guards First below; no I300 entries means no I299 line.
            if (registros.Count() == 0) return;

            // Only the first element's I200Id is read; Cast throws InvalidCastException if that
            // element is not a PisCofinsI300.
            var I200Id = registros.Cast<PisCofinsI300>().First().I200Id;
            var listaI200 = new List<PisCofinsI200>();
            // The search runs across every I100 record, because the I300 entry carries only its
            // I200 parent's Id.
            foreach (var item in _storeContrib.I100Records)
            {
                listaI200.AddRange(item.I200List.Where(i => i.Id == I200Id));
            }

            // Each distinct entity, number and type combination yields at most one line. For
            // example, two collected I200 entries with the same key produce a single group.
            foreach (var movimento in listaI200
                                        .GroupBy(c => new { c.EntidadeId, c.NumeroProcesso, c.TipoProcessoId }))
            {
                // FirstOrDefault returns null when nothing matches; when several match, it uses
                // the first in store order.
                var processoReferenciado = _storeContrib.ProcessoReferenciados.FirstOrDefault(c => c.EntidadeId == movimento.Key.EntidadeId
                                                                                && c.NumeroProcesso == movimento.Key.NumeroProcesso
                                                                                && c.TipoProcessoId == movimento.Key.TipoProcessoId);
                if (processoReferenciado != null)
                {
                    _indicadorOrigemProcesso.Value = processoReferenciado.TipoProcessoId;
                    _numeroProcesso.Value = processoReferenciado.NumeroProcesso;
                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
