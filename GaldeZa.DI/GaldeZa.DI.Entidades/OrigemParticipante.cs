/*
 * Describes the "OrigemParticipante" lookup table, keyed by OrigemParticipanteEnum. It holds three
 * origins: master data, market document, and the combination of both. These rows are provided as
 * initial values when the load event fires.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Entidades
{
    public class OrigemParticipante : TableAdapterDomain<OrigemParticipanteEnum>
    {
        public OrigemParticipante() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OrigemParticipante_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a new three-item list each time the event is raised.
        /// </summary>
        private void OrigemParticipante_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>() {
            new OrigemParticipante() { ID = OrigemParticipanteEnum.DadoMestre, Description = "Dados Mestres" } ,
            new OrigemParticipante() { ID = OrigemParticipanteEnum.DocumentoMarket, Description = "Documento de Market" } ,
            new OrigemParticipante() { ID = OrigemParticipanteEnum.DadosMestreDocMarket, Description = "Dados Mestres / Doc.Market" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "OrigemParticipante";
        }
    }
}
