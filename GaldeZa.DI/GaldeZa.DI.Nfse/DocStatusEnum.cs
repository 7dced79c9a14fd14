/*
 * Lists the service document states with no explicit values, so each state's value is its position
 * counted from zero: None is 0 and EmTransmissao is 33.
 */
namespace GaldeZa.DI.Nfse
{
    /// <summary>Situação do documento de serviço, na ordem da tabela DocStatus.</summary>
    public enum DocStatusEnum
    {
        /// <summary>
        /// Because values follow position, inserting a member anywhere renumbers every later state,
        /// e.g. Authorized is 4 only while four members precede it.
        /// </summary>
        None, Process, Sending, AwaintingReturn, Authorized, Rejected, AwaitingRetransmission, Retransmitted,
        SendCancel, WaitingCancel, Canceled, CancelRejected, AwaintingCancelRetransmission, CancelRetransmitted, ErrorInternal,
        SendDisabling, WaitingDisabling, Disabled, DisablingRejected, AwaintingDisablingRetransmission, DisablingRetransmitted,
        Printed, Email, Substituida, SendReplacement, WaitingReplacement, ReplaceRejected, SendCancelForReplacement,
        WaitingForReplacement, WaitingauthorizationCancel, ProcessingTimeNotReached, AguardandoConsultaPorRps,
        AguardandoConsultaDeLote, EmTransmissao
    }
}
