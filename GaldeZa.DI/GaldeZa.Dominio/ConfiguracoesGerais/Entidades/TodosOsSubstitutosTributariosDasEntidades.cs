using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.Entidades;

namespace GaldeZa.Dominio.ConfiguracoesGerais.Entidades
{
    public interface ITodosOsSubstitutosTributariosDasEntidades
    {
        /// <summary>A inscrição de substituto tributário da entidade na UF dada, ou null quando ela não tem uma.</summary>
        EntidadeSubstitutoTributario ObterPorEntidadeEEstado(int entidadeId, string uf);
    }

    /// <summary>As inscrições de substituto tributário das entidades em outras UFs (tabela EntidadeSubstitutoTributario).</summary>
    public class TodosOsSubstitutosTributariosDasEntidades : ITodosOsSubstitutosTributariosDasEntidades
    {
        public EntidadeSubstitutoTributario ObterPorEntidadeEEstado(int entidadeId, string uf)
        {
            return DBTaxOne.GetAll<EntidadeSubstitutoTributario>(
                    new KeyValuePair<string, object>(EntidadeSubstitutoTributario.FieldsName.Entidade, entidadeId),
                    new KeyValuePair<string, object>(EntidadeSubstitutoTributario.FieldsName.UF, uf))
                .FirstOrDefault();
        }
    }
}
