/*
 * Lookup domain for document processing statuses. The constructor subscribes a handler to
 * OnBeforeLoadValues. Whenever that event is raised, the handler replaces InicialValues with
 * thirty-four DocStatus entries, each pairing a DocStatusEnum member with a Portuguese
 * description. The entries span issuing, cancellation, disabling (inutilização), replacement,
 * printing, e-mail and batch or RPS query stages. DocHist.StatusIdEnum casts its stored integer to
 * this same enum.
 */
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.Nfse
{
    /// <summary>
    /// Both the parameterless and copy constructors end up subscribing the handler exactly once per
    /// instance, because the copy constructor chains to this().
    /// </summary>
    public class DocStatus : TableAdapterDomain<DocStatusEnum>
    {
        public DocStatus()
            : base(Definition.TableName)
        {
            // The handler is attached per instance, so only this instance's OnBeforeLoadValues
            // event triggers its list.
            OnBeforeLoadValues += ProcessStatus_OnBeforeLoadValues;
        }

        /// <summary>
        /// Ignores sender and e and rebuilds the full list on each raise, discarding any earlier
        /// InicialValues. Each of the thirty-four entries is itself a DocStatus, so building the
        /// list constructs thirty-four instances, each with its own subscribed handler. Those
        /// handlers run only if the entry's own event is raised.
        /// </summary>
        private void ProcessStatus_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // The list is typed as List<TableAdapter>, so each DocStatus entry is stored through
            // its base type.
            InicialValues = new System.Collections.Generic.List<TableAdapter>
            {
                new DocStatus{ID = DocStatusEnum.None, Description = "Não informado"},
                new DocStatus{ID = DocStatusEnum.Process, Description = "Em Processamento"},
                new DocStatus{ID = DocStatusEnum.Sending, Description = "Enviando"},
                new DocStatus{ID = DocStatusEnum.AwaintingReturn, Description = "Aguardando Retorno"},
                new DocStatus{ID = DocStatusEnum.Authorized, Description = "Autorizado"},
                new DocStatus{ID = DocStatusEnum.Rejected, Description = "Rejeitado"},
                new DocStatus{ID = DocStatusEnum.AwaitingRetransmission, Description = "Aguardando Retransmissão"},
                new DocStatus{ID = DocStatusEnum.Retransmitted, Description = "Retransmitido"},
                new DocStatus{ID = DocStatusEnum.SendCancel, Description = "Pedido de Cancelamento"},
                new DocStatus{ID = DocStatusEnum.WaitingCancel, Description = "Aguardando Retorno (Cancelamento)"},
                new DocStatus{ID = DocStatusEnum.Canceled, Description = "Cancelado"},
                new DocStatus{ID = DocStatusEnum.CancelRejected, Description = "Cancelamento Rejeitado"},
                new DocStatus{ID = DocStatusEnum.AwaintingCancelRetransmission, Description = "Aguardando Retransmissão (Cancelamento)"},
                new DocStatus{ID = DocStatusEnum.CancelRetransmitted, Description = "Retransmitido (Cancelamento)"},
                new DocStatus{ID = DocStatusEnum.ErrorInternal, Description = "Erro Interno"},
                new DocStatus{ID = DocStatusEnum.SendDisabling, Description = "Pedido de Inutilização"},
                new DocStatus{ID = DocStatusEnum.WaitingDisabling, Description = "Aguardando Retorno (Inutilização)"},
                new DocStatus{ID = DocStatusEnum.Disabled, Description = "Inutilizado"},
                new DocStatus{ID = DocStatusEnum.DisablingRejected, Description = "Inutilização Rejeitada"},
                new DocStatus{ID = DocStatusEnum.AwaintingDisablingRetransmission, Description = "Aguardando Retransmissão (Inutilização)"},
                new DocStatus{ID = DocStatusEnum.DisablingRetransmitted, Description = "Retransmitido (Inutilização)"},
                new DocStatus{ID = DocStatusEnum.Printed, Description = "Impresso"},
                new DocStatus{ID = DocStatusEnum.Email, Description = "Envio de E-mail"},
                new DocStatus{ID = DocStatusEnum.Substituida, Description = "Substituida"},
                new DocStatus{ID = DocStatusEnum.SendReplacement, Description = "Pedido de Substituição"},
                new DocStatus{ID = DocStatusEnum.WaitingReplacement, Description = "Aguardando Retorno (Substituição)"},
                new DocStatus{ID = DocStatusEnum.ReplaceRejected, Description = "Substituição Rejeitada"},
                new DocStatus{ID = DocStatusEnum.SendCancelForReplacement, Description = "Pedido de Cancelamento (Por Substituição)"},
                new DocStatus{ID = DocStatusEnum.WaitingForReplacement, Description = "Aguardando Retorno (Cancelamento Por Substituição)"},
                new DocStatus{ID = DocStatusEnum.WaitingauthorizationCancel, Description = "Aguardando Autorização (Cancelamento)"},
                new DocStatus{ID = DocStatusEnum.ProcessingTimeNotReached, Description = "Tempo de Processamento Não Atingido"},
                new DocStatus{ID = DocStatusEnum.AguardandoConsultaPorRps, Description = "Aguardando Consulta Por RPS"},
                new DocStatus{ID = DocStatusEnum.AguardandoConsultaDeLote, Description = "Aguardando Consulta de Lote"},
                new DocStatus{ID = DocStatusEnum.EmTransmissao, Description = "Em Transmissão"}
            };
        }

        /// <summary>
        /// CopyBy runs only after this() has built the base with the DocStatus table name and
        /// subscribed the handler.
        /// </summary>
        public DocStatus(DocStatus pProcessStatus)
            : this()
        {
            CopyBy(pProcessStatus);
        }

        #region NESTED TYPES

        public struct Definition
        {
            /// <summary>
            /// Table name passed to the base constructor.
            /// </summary>
            public static readonly string TableName = "DocStatus";
        }

        #endregion NESTED TYPES
    }
}
