/*
 * Writes C111 process-reference lines for the movements handed over by the parent record.
 * Append(stringBuilder, movimentos) stores the list and then runs the override. The override
 * groups the list by entity, ObjType and DocEntry, and for each group it looks up the first
 * matching referenced process in the store. The two field objects are reused, so each AppendLine
 * writes the values assigned just before it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC111 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true, null);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true, null);
        private readonly IContribStore _storeContrib;
        
        private List<Movimento> _movimentos;
        public RegistroC111(IContribStore storeContrib) : base("C111")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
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
            // A group is one document, so three movements of the same document produce at most one
            // line.
            foreach (var movimento in _movimentos.GroupBy(c => new { c.Entidade, c.ObjType, c.DocEntry }))
            {
                var processoReferenciado = _storeContrib
                                            .ProcessoReferenciados
                                            .Where(c => c.EntidadeId == movimento.Key.Entidade
                                                     && c.ObjType == movimento.Key.ObjType
                                                     && c.NumeroDocumento == movimento.Key.DocEntry)
                                            .FirstOrDefault();
                // A document with no matching referenced process writes nothing, and the fields
                // keep their previous values until the next match overwrites them.
                if (processoReferenciado != null)
                {
                    _numeroProcesso.Value = processoReferenciado.NumeroProcesso;
                    _indicadorOrigemProcesso.Value = processoReferenciado.TipoProcessoId;

                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
