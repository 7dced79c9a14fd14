/*
 * Writes one C198 line for each distinct document (entity, document entry, object type) that has a
 * referenced process in the injected IContribStore. Documents without a match are skipped. Lines
 * are not merged across documents, so two documents sharing a process give two identical lines.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC198 : Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        private readonly IContribStore _storeContrib;
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroC198(IContribStore storeContrib)
            : base("C198")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var movimento in _movimentos.GroupBy(c => new { c.Entidade, c.DocEntry, c.ObjType }))
            {
                // SingleOrDefault throws InvalidOperationException if more than one process
                // matches the same document.
                var processo = _storeContrib.ProcessoReferenciados.SingleOrDefault(c => c.EntidadeId == movimento.Key.Entidade && c.ObjType == movimento.Key.ObjType && c.NumeroDocumento == movimento.Key.DocEntry);

                if (processo == null) continue;

                _numeroProcesso.Value = processo.NumeroProcesso;
                _indicadorOrigemProcesso.Value = processo.TipoProcessoId;

                AppendLine(stringBuilder);
            }
        }


        /// <summary>
        /// Must run instead of the override alone, since it sets the list that the grouping reads.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
