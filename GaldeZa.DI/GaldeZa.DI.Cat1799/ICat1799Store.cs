using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Cat1799
{
    /// <summary>
    /// Contém as variáveis que são utilizadas no processo de criação do arquivo do 1799.
    /// </summary>
    public interface ICat1799Store
    {
        /// <summary>
        /// Identificador da entidade.
        /// </summary>
        int EntidadeId { get; set; }
        /// <summary>
        /// Data Inicial.
        /// </summary>
        DateTime DataInicio { get; set; }
        /// <summary>
        /// Data Final.
        /// </summary>
        DateTime DataFinal { get; set; }
        /// <summary>
        /// Movimentos das revendas.
        /// </summary>
        List<Movimento> Movimentos { get; set; }
        /// <summary>
        /// Estabelecimento.
        /// </summary>
        Estabelecimento Estabelecimento { get; set; }
        /// <summary>
        /// Cadastro de itens.
        /// </summary>
        List<Item> Items { get; set; }
        /// <summary>
        /// Equipamento fiscal emissor de reduções Z.
        /// </summary>
        List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        /// <summary>
        /// Reduções Z.
        /// </summary>
        List<ReducaoZ> ReducoesZ { get; set; }

        /// <summary>
        /// Settable list like the others; the instance itself can be replaced, so do not keep a
        /// reference to an earlier one.
        /// </summary>
        List<DepositosIgnoradosInventario> DepositosIgnorados { get; set; }
        /// <summary>
        /// Carrega os movimentos.
        /// </summary>
        void LoadMoviment();
    }
}
