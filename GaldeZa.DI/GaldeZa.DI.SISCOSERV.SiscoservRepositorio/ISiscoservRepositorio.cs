/*
 * Defines a Siscoserv repository that exposes records and orders as settable lists. Both query
 * methods take a SiscoserveParametro and return void.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.SISCOSERV.SiscoservRepositorio
{
    public interface ISiscoservRepositorio
    {
        List<RegistroSiscoserv> RegistrosSicoserv { get; set; }
        List<PedidoSiscoserv> PedidoSiscoservs { get; set; }
        void ObterTodasAsNotas(SiscoserveParametro parametros);
        void ObterTodosPedidosSiscoserv(SiscoserveParametro parametros);
    }
}
