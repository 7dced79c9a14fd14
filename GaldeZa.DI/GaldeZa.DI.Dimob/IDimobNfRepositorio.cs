/*
 * Repository for DIMOB note data. ObterTodos takes the company record and a flag for consolidated
 * output. CadastroDaEmpresa is also held as a settable property, separate from the record passed
 * to Processar.
 */
using System.Collections.Generic;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Dimob
{
    public interface IDimobNfRepositorio
    {
        IList<Dimobnf> ObterTodos(DimobCadastroDaEmpresa cadastroDaEmpresa, bool gerarConsolidado);

        List<Responsavel> ObterResponsavel(Entidade entidade);

        DimobCadastroDaEmpresa CadastroDaEmpresa { get; set; }

        string ObterMunicipioDaEmpresa(Entidade entidade);

        void Processar(DimobCadastroDaEmpresa cadastro);
    }
}
