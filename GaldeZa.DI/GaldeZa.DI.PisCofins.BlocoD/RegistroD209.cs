/*
 * Writes D209 process lines for one parent document. Append(stringBuilder, movimentos) stores the
 * parent's movement lines, then the override selects the store's referenced processes of the two
 * origin types below that match any of those lines by entity, ObjType and DocEntry, and writes one
 * line per distinct process number.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.Framework;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD209 : Registro, IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        private List<Movimento> _movimentos;
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1);

        public RegistroD209(IContribStore storeContrib)
            : base("D209")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Must be set through this overload so the current parent's lines are matched; the
            // override alone reuses the previous parent's lines.
            _movimentos = movimentos;

            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder,params object[] chaveRegistroSuperior)
        {
            var pesqProcesso = _storeContrib.ProcessoReferenciados
                .Where(c => c.TipoProcessoId == OrigemProcessoReferenciadoEnum.JusticaFederal.To<int>() ||
                            c.TipoProcessoId == OrigemProcessoReferenciadoEnum.Adiministrativo.To<int>())
                .Where(c => _movimentos.Any(m => m.Entidade == c.EntidadeId && m.ObjType == c.ObjType && m.DocEntry == c.NumeroDocumento))
                .GroupBy(c => c.NumeroProcesso);

            foreach (var processo in pesqProcesso)
            {
                _identificacaoProcesso.Value = processo.Key;
                // When one process number occurs with both origin types, the larger TipoProcessoId
                // is written.
                _indicadorOrigemProcesso.Value = processo.Max(c => c.TipoProcessoId);
                AppendLine(stringBuilder);
            }
        }
    }
}
