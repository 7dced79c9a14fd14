/*
 * Describes the "Atividade" lookup table, whose rows are keyed by AtividadeEnum. Its initial rows
 * are supplied only when the load event fires, not at construction.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Entidades
{
    public class Atividade : TableAdapterDomain<AtividadeEnum>
    {
        public Atividade() : base(Definition.TableName)
        {
            OnBeforeLoadValues += Atividade_OnBeforeLoadValues;
        }

        /// <summary>
        /// Handles each OnBeforeLoadValues event by assigning a new list, so any earlier
        /// InicialValues are replaced rather than appended to.
        /// </summary>
        private void Atividade_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>() {
            new Atividade() { ID = AtividadeEnum.None, Description = "Não Selecionado" } ,
            new Atividade() { ID = AtividadeEnum.IndustrialOrTreatedIndustrial, Description = "Industrial ou Equiparado a Industrial" } ,
            new Atividade() { ID = AtividadeEnum.Other, Description = "Outro" } };
        }

        public struct Definition
        {
            public static readonly string TableName = "Atividade";
        }
    }
}
