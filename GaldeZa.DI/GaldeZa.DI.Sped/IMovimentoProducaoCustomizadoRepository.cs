/*
 * Declares a holder of two settable lists, final product balances as inventory rows and booked
 * stock as production movements, with no query methods.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.Sped
{
    public interface IMovimentoProducaoCustomizadoRepository
    {
        List<GaldeZa.DI.TabelasTemporarias.Inventario> SaldoFinalDoProduto { get; set; }
        List<MovimentoProducao> EstoqueEscriturado { get; set; }
    }
}
