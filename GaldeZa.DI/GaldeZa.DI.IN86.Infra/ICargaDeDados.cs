/*
 * Data-load contract exposing the entity, movements and partners, the last two as IQueryable.
 * Movimento here is aliased to the MovimentosFiscais type, and the three Carregar methods return
 * nothing.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using Movimento = GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.Movimento;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.IN86.Infra
{
    public interface ICargaDeDados
    {
        Entidade Entidade { get; }
        IQueryable<Movimento> Movimentos { get; }
        IQueryable<Participante> Parceiros { get; }

        void CarregarMovimentos();
        void CarregarParceiros();
        void CarregarItems();
    }
}
