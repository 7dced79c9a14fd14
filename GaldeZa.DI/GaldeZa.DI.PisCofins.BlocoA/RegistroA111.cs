/*
 * Writes A111 lines linking documents to referenced processes. The movements handed in are grouped
 * per document, and each document with a matching process record yields one line with its process
 * number and origin indicator.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA111 : Registro, IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        private List<Movimento> _movimentos;

        private readonly Campos.Alpha _identificacaoProcesso =
            new Campos.Alpha("NUM_PROC", 15, false, true);

        private readonly Campos.Alpha _indicadorOrigemProcesso =
            new Campos.Alpha("IND_PROC", 1, false, true);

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

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The list is stored and then read by the override, so calling the override alone
            // finds _movimentos null.
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The anonymous-type key compares by value, so all lines with the same Entidade,
            // ObjType and DocEntry collapse into one group and give at most one A111 line.
            foreach (var movimento in _movimentos.GroupBy(c => new { c.Entidade, c.ObjType, c.DocEntry }))
            {
                var processoReferenciado = _storeContrib.ProcessoReferenciados.SingleOrDefault(
                    c => c.EntidadeId == movimento.Key.Entidade && c.ObjType == movimento.Key.ObjType &&
                         c.NumeroDocumento == movimento.Key.DocEntry);

                if (processoReferenciado != null)
                {
                    _identificacaoProcesso.Value = processoReferenciado.NumeroProcesso;
                    _indicadorOrigemProcesso.Value = processoReferenciado.TipoProcessoId;

                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
