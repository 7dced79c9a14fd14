/*
 * Reads one registered tax from the Imposto table by its primary key through DBTaxOne.
 */
using GaldeZa.DI;
using GaldeZa.DI.Impostos;

namespace GaldeZa.Dominio.ConfiguracoesGerais.Impostos
{
    public interface ITodosOsImpostos
    {
        Imposto ObterPor(int impostoId);
    }

    /// <summary>Os impostos cadastrados na tabela Imposto.</summary>
    public class TodosOsImpostos : ITodosOsImpostos
    {
        public Imposto ObterPor(int impostoId) => DBTaxOne.GetByKey<Imposto>(impostoId);
    }
}
