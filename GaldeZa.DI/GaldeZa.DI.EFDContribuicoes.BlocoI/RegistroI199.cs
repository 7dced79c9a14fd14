/*
 * Writes I199 process-reference lines for the I100 record that owns the I200 entries it is given.
 * Output comes from the overload taking an object sequence.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
{
    public class RegistroI199 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;

        readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);
        public RegistroI199(IContribStore contribStore) : base("I199")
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
            // An empty I200 list gives no parent id to read, so nothing is written.
            if (!registros.Any())
            {
                return;
            }
            // The entries must be PisCofinsI200; only the first entry's I100Id is read to identify
            // the parent record.
            var i100Id = registros.Cast<PisCofinsI200>().First().I100Id;

            // Grouping by establishment, process number and process type writes each distinct
            // process once.
            foreach (var movimento in _storeContrib.I100Records
                .Where(i => i.Id == i100Id)
                .GroupBy(c => new { c.EntidadeId, c.NumeroProcesso, c.TipoProcessoId }))
            {
                // SingleOrDefault throws if two referenced processes share the same three keys; a
                // group with no match is skipped.
                var processoData = _storeContrib.ProcessoReferenciados.SingleOrDefault(c => c.EntidadeId == movimento.Key.EntidadeId && c.NumeroProcesso == movimento.Key.NumeroProcesso && c.TipoProcessoId == movimento.Key.TipoProcessoId);

                if (processoData == null)
                {
                    continue;
                }

                _indicadorOrigemProcesso.Value = processoData.TipoProcessoId;
                _numeroProcesso.Value = processoData.NumeroProcesso;

                AppendLine(stringBuilder);

            }
        }
    }
}
