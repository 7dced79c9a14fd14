/*
 * Declares a holder of settable production lists: produced items, booked stock, consumed items,
 * disassembly origin and destination, and K270 correction entries. It has no methods, so each list
 * holds whatever was last assigned to it.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.Sped
{
    public interface IMovimentoProducaoRepository
    {
        List<MovimentoProducao> ItensProduzidos { get; set; }

        List<MovimentoProducao> EstoqueEscriturado { get; set; }

        List<MovimentoProducao> ItensConsumidos { get; set; }
        
        List<Desmonstagem> DesmonstagemOrigem { get; set; }
        
        List<Desmonstagem> DesmonstagemDestino { get; set; }

        List<BlocoKCorrecaoDeApontamentoK270> BlocoKCorrecaoDeApontamentoK270s { get; set; }
    }
}
