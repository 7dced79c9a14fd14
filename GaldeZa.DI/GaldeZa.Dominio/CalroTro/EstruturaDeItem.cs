using System.Collections.Generic;

namespace GaldeZa.Dominio.CalroTro
{
    /// <summary>A estrutura de um item num roteiro de produção do CalroTro (tabelas de usuário U_UP*): o item produzido, a quantidade e os insumos.</summary>
    public class EstruturaDeItem
    {
        public string U_UPItmCod { get; set; }
        public decimal U_UPQtdade { get; set; }
        public List<InsumoDaEstruturaDeItem> Insumos { get; set; } = new List<InsumoDaEstruturaDeItem>();
    }

    /// <summary>Um insumo da estrutura: o item, a quantidade da receita e o depósito.</summary>
    public class InsumoDaEstruturaDeItem
    {
        public string U_UPItmCod { get; set; }
        public decimal U_UPRecQtd { get; set; }
        public string U_UPWhsCod { get; set; }
    }
}

namespace GaldeZa.Dominio.Interface.CalroTro
{
    /// <summary>As estruturas de itens do CalroTro, pelo código do roteiro (a FciService as lê quando a entidade usa o CalroTro na FCI).</summary>
    public interface ITodasAsEstruturasDeItens
    {
        GaldeZa.Dominio.CalroTro.EstruturaDeItem ObterPorCodigoRoteiro(string codigoRoteiro);
    }
}
