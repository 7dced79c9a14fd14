using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins
{
    /// <summary>Itens dos estabelecimentos, para os registros de itens (0200 e afins); a implementação é ItemRepository.</summary>
    public interface IItemRepository
    {
        void AtualizarItens(int[] estabelecimentos, Entidade entidade);

        List<Item> GetAll(params int[] estabelecimentos);

        List<Item> GetItensDeEstoque(int estabelecimento);
    }
}
