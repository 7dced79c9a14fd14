/*
 * Defines the CondicaoDeParticipacao lookup table. The constructor passes "CondicaoDeParticipacao"
 * to the base as the table name and subscribes a handler to OnBeforeLoadValues. That handler fills
 * InicialValues with three fixed entries, each pairing a CondicaoDeParticipacaoEnum ID with its
 * description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil
{
    public class CondicaoDeParticipacao :
  TableAdapterDomain<CondicaoDeParticipacaoEnum>
    {
        #region public Constructors

        public CondicaoDeParticipacao(): base("CondicaoDeParticipacao")
        {
            OnBeforeLoadValues += CondicaoDeParticipacao_OnBeforeLoadValues;
        }

        #endregion public Constructors


        #region Private (Events)

        private void CondicaoDeParticipacao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each time the event fires, the list is built anew and assigned whole, so these three
            // entries are the full set; an enum member not listed here gets no entry.
            InicialValues = new List<TableAdapter>
      {

        new CondicaoDeParticipacao {
          ID = CondicaoDeParticipacaoEnum.Sucessora,
          Description = "Sucessora"
        },
        new CondicaoDeParticipacao {
          ID = CondicaoDeParticipacaoEnum.Adquirente,
          Description = "Adquirente"
        },
        new CondicaoDeParticipacao {
          ID = CondicaoDeParticipacaoEnum.Alienante,
          Description = "Alienante"
        }
      };
        }
         #endregion (Events)
    }
}
