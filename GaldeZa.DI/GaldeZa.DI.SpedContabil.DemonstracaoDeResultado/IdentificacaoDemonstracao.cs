/*
 * A domain table keyed by IdentificacaoDemonstracaoEnum. Each time its values load, the handler
 * replaces InicialValues with exactly two entries, each with a description.
 * DemonstracaoDeResultadosPeriodo casts its stored id into this enum.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class IdentificacaoDemonstracao : TableAdapterDomain<IdentificacaoDemonstracaoEnum>
    {
        public IdentificacaoDemonstracao() : base("IdentificacaoDemonstracao")
        {
            OnBeforeLoadValues += IdentificacaoDemonstracao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on each load event, so the two entries and their texts are defined
        /// only here.
        /// </summary>
        private void IdentificacaoDemonstracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new IdentificacaoDemonstracao
                {
                    ID = IdentificacaoDemonstracaoEnum.DemonstracoessDaEntidadeAQueSeRefereAEscrituracao,
                    Description = "demonstrações da entidade a que se refere a escrituração"
                },
                new IdentificacaoDemonstracao
                {
                    ID = IdentificacaoDemonstracaoEnum.DemonstracoesConsolidadasOuDeOutrasEntidades,
                    Description = "demonstrações consolidadas ou de outras entidades"
                }
            };
        }
    }
}
