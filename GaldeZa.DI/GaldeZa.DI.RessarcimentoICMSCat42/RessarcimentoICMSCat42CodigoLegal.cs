/*
 * Seeds a domain table of legal codes through TableAdapterDomain keyed by
 * RessarcimentoICMSCat42CodigoLegalEnum. The constructor subscribes to OnBeforeLoadValues. When
 * the event fires, the handler replaces InicialValues with six fixed rows, each pairing one enum
 * member with a short caption.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    public class RessarcimentoICMSCat42CodigoLegal : TableAdapterDomain<RessarcimentoICMSCat42CodigoLegalEnum> 
    {
        public struct Definition
        {
            public static readonly string TableName = "RessarcimentoICMSCat42CodigoLegal";
        }

        public RessarcimentoICMSCat42CodigoLegal() : base(Definition.TableName)
        {
             // Subscribing here means every instance has its seed list ready before the base class
             // loads values.
             OnBeforeLoadValues += RessarcimentoICMSCat42CodigoLegal_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on each call, so a repeated load replaces earlier seed rows instead of
        /// appending to them. Each row is another instance of this class with only ID and
        /// Description set; that instance subscribes its own handler too.
        /// </summary>
        private void RessarcimentoICMSCat42CodigoLegal_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new RessarcimentoICMSCat42CodigoLegal() {ID = RessarcimentoICMSCat42CodigoLegalEnum.NaoInformado, Description = "Não Informado"},
                new RessarcimentoICMSCat42CodigoLegal() {ID = RessarcimentoICMSCat42CodigoLegalEnum.OperacaoNaoEnsejadoraRessarcimento, Description = "Op. Sem Ressarcimento"},
                new RessarcimentoICMSCat42CodigoLegal() {ID = RessarcimentoICMSCat42CodigoLegalEnum.OperacaoEnsejadoraRessarcimentoConsumidorFinal, Description = "Op. Consumidor Final"},
                new RessarcimentoICMSCat42CodigoLegal() {ID = RessarcimentoICMSCat42CodigoLegalEnum.OperacaoEnsejadoraRessarcimentoFatoGeradorRealizado, Description = "Op. Fato Gerador não Realizado"},
                new RessarcimentoICMSCat42CodigoLegal() {ID = RessarcimentoICMSCat42CodigoLegalEnum.OperacaoEnsejadoraRessarcimentoInsencaoNaoIncidencia, Description = "Op. Isencao e Incidencia"},
                new RessarcimentoICMSCat42CodigoLegal() {ID = RessarcimentoICMSCat42CodigoLegalEnum.OperacaoEnsejadoraRessarcimentoOutroEstado, Description = "Op. Outro Estado"}
            };
        }
    }
}
