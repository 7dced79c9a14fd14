/*
 * Writes the C111 lines for the parent record's movements, listing the processes referenced by
 * them. Movements are grouped by entity, object type and document entry, so each document counts
 * once however many movements it has. The groups are then joined to the store's referenced
 * processes on entity, object type and document number. Each matched process yields a line holding
 * its process number and origin indicator, and nothing is written when the store holds no
 * processes.
 */
namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    #region Namespace

    using System.Linq;
    using System.Linq.Expressions;
    using Sped.Campos;
    using Entidades;
    using Sped;
    using Tipos;

    #endregion

    /// <summary>
    /// NUM_PROC, Numero do processo, ato concessório ou ato declaratório
    /// </summary>
    public class RegistroC111 : Registro
    {
        #region Attributes

        private readonly IContribStore _storeContrib;
     
        #endregion

        #region Properties

        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false);

        /// <summary>
        /// Filled from the process's TipoProcessoId; the field is one character wide.
        /// </summary>
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false);
        #endregion

        #region Constructors

        public RegistroC111(IContribStore storeContrib) : base("C111")
        {
            _storeContrib = storeContrib;
            // The registration order sets the column order: NUM_PROC, then IND_PROC.
            AddFields();
        }

        #endregion

        #region Methods

        private void AddFields()
        {
            AddField(_numeroProcesso);

            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_storeContrib.ProcessoReferenciados.Any())
            {

                IQueryable<MovimentoContrib>  documentos = chaveRegistroSuperior
                                                            .ChaveSuperiorComoMovimentoContribs();

                // ToList materializes the groups, so the join runs in memory against the store's
                // collection. A document with no referenced process produces no row.
                var result = from x in documentos.GroupBy(c => new { c.Entidade, 
                                                                     c.ObjType, 
                                                                     c.DocEntry }).ToList()
                             join d in _storeContrib.ProcessoReferenciados
                             on new { x.Key.Entidade, x.Key.ObjType, x.Key.DocEntry }
                             equals new { Entidade = d.EntidadeId, d.ObjType, DocEntry = d.NumeroDocumento }
                             select d;

                // Each process matched by the join is visited once, so a document with two stored
                // processes writes two lines.
                foreach (var movimento in result)
                {
                    _numeroProcesso.Value = movimento.NumeroProcesso;
                    _indicadorOrigemProcesso.Value = movimento.TipoProcessoId;
                  
                    var consuta = _storeContrib.ProcessoReferenciados.FirstOrDefault(c => c.EntidadeId == movimento.EntidadeId
                                                                                        && c.ObjType == movimento.ObjType
                                                                                        && c.NumeroDocumento == movimento.NumeroDocumento);
                    if (consuta != null)
                    {
                        _numeroProcesso.Value = movimento.NumeroProcesso;
                        _indicadorOrigemProcesso.Value = movimento.TipoProcessoId;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
        #endregion
    }
}
