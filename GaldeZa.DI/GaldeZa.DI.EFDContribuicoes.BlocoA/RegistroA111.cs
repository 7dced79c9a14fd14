/*
 * Writes A111 lines that link the parent A100 document to referenced processes. The first key is
 * expected to be the List<MovimentoContrib> that RegistroA100 passes. Each entity, ObjType and
 * DocEntry group in that list is looked up in the store's ProcessoReferenciados and produces at
 * most one line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;


namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class RegistroA111 : Registro
    {
        #region Attributes

        private readonly IContribStore _storeContrib;
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        #endregion

        #region Constructor

        public RegistroA111(IContribStore storeContrib) : base("A111")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Any other first key returns without output, and an empty key array throws on the
            // index.
            if (!(chaveRegistroSuperior[0] is List<MovimentoContrib> movimentos)) return;

            foreach (var movimento in movimentos.GroupBy(c => new { c.Entidade, c.ObjType, c.DocEntry }))
            {
                // LastOrDefault picks the last matching process when several share the entity,
                // ObjType and DocEntry; a group with no match is skipped.
                var processoReferenciado = _storeContrib.ProcessoReferenciados.LastOrDefault(c => c.EntidadeId == movimento.Key.Entidade && c.ObjType == movimento.Key.ObjType && c.NumeroDocumento == movimento.Key.DocEntry);

                if (processoReferenciado == null)
                {
                    continue;
                }

                _identificacaoProcesso.Value = processoReferenciado.NumeroProcesso;
                _indicadorOrigemProcesso.Value = processoReferenciado.TipoProcessoId;

                AppendLine(stringBuilder);
            }
        }
    }
}
