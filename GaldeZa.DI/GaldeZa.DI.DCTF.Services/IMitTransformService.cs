/*
 * Turns one DctfStore into the layout objects of a declaration: period, special events, initial
 * data, debits and suspensions, each built by a separate method from that same store.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCTF.Layout;
using GaldeZa.DI.DCTF.Layout.JSON;

namespace GaldeZa.DI.DCTF.Services
{
    public interface IMitTransformService
    {
        PeriodoApuracao TransformarPeriodoApuracao(DctfStore dctfStore);
        List<EventoEspecial> TransformarEventosEspeciais(DctfStore dctfStore);
        DadosIniciais TransformarDadosIniciais(DctfStore dctfStore);
        Debitos TransformarDebitos(DctfStore dctfStore);
        List<Suspensao> TransformarSuspensoes(DctfStore dctfStore);
    }
}
