/*
 * Writes the C198 lines, one for each referenced process that is linked to a document among the
 * movements handed down by the parent record. Append turns the parent key into movements, groups
 * them by entity, object type and document entry, and joins those groups with the store's
 * ProcessoReferenciados. The two field objects are shared and overwritten for each match before
 * AppendLine writes them out.
 */
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC198 : Sped.Registro
    {
        /// <summary>
        /// Source of the ProcessoReferenciados that are matched against the parent's movements.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1);

        public RegistroC198
        (
            IContribStore storeContrib
        ) : base("C198")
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
            // Returns early when the store holds no processes, so no line is written and the
            // movement query is never built.
            if (!_storeContrib.ProcessoReferenciados.Any())
            {
                return;
            }

            IQueryable<MovimentoContrib> movimentoContribs = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs();

            // Grouping collapses the item-level movements to one entry per document. If a document
            // had three item movements, the join would otherwise emit its process three times.
            var movimentosAgrupados = from movi in movimentoContribs
                                      group movi by new
                                      {
                                          movi.Entidade,
                                          movi.ObjType,
                                          movi.DocEntry
                                      };

            // The anonymous keys on both sides must match in member names and types, so EntidadeId
            // and NumeroDocumento are renamed to Entidade and DocEntry.
            var movimentoComProcessoQuery =
                from movi in movimentosAgrupados
                join processo in _storeContrib.ProcessoReferenciados
                    on new
                    {
                        movi.Key.Entidade,
                        movi.Key.ObjType,
                        movi.Key.DocEntry
                    }
                    equals new
                    {
                        Entidade = processo.EntidadeId,
                        processo.ObjType,
                        DocEntry = processo.NumeroDocumento,
                    }
                select processo;

            // A document that is linked to two processes yields two C198 lines. A document with no
            // process is dropped by the join.
            foreach (var processoAplicado in movimentoComProcessoQuery)
            {
                _numeroProcesso.Value = processoAplicado.NumeroProcesso;
                _indicadorOrigemProcesso.Value = processoAplicado.TipoProcessoId;

                AppendLine(stringBuilder);
            }
        }
    }
}
