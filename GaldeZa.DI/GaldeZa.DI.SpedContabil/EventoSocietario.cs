/*
 * Defines the EventoSocietario lookup table in the same way. The constructor names the table and
 * hooks a private handler onto OnBeforeLoadValues. When that event fires, the handler sets
 * InicialValues to eight fixed entries, each pairing an EventoSocietarioEnum ID with its
 * Portuguese description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil
{
    public class EventoSocietario :
  TableAdapterDomain<EventoSocietarioEnum>
    {
        #region public Constructors

        public EventoSocietario() : base("EventoSocietario")
        {
            // Despite its name, CondicaoDeParticipacao_OnBeforeLoadValues is this class's own
            // private method, and it builds EventoSocietario entries.
            OnBeforeLoadValues += CondicaoDeParticipacao_OnBeforeLoadValues;
        }

        #endregion public Constructors


        #region Private (Events)

        private void CondicaoDeParticipacao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The whole list is replaced on every firing, and entries appear in the order written,
            // from Aquisicao through Constituicao; each description is stored exactly as typed.
            InicialValues = new List<TableAdapter>
      {
        new EventoSocietario {
          ID = EventoSocietarioEnum.Aquisicao,
          Description = "Aquisição"
        }
        ,new EventoSocietario {
          ID = EventoSocietarioEnum.Alienacao,
          Description = "Alienação"
        }
        ,new EventoSocietario {
          ID = EventoSocietarioEnum.Fusao,
          Description = "Fusão"
        }
        ,new EventoSocietario {
          ID = EventoSocietarioEnum.CisaoParcial,
          Description = "Cisão Parcial"
        }
        ,new EventoSocietario {
          ID = EventoSocietarioEnum.CisaoTotal,
          Description = " Cisão Total"
        }
        ,new EventoSocietario {
          ID = EventoSocietarioEnum.Incorporacao,
          Description = "Incorporação"
        }
        ,new EventoSocietario {
          ID = EventoSocietarioEnum.Extincao,
          Description = "Extinção"
        }
        ,new EventoSocietario {
          ID = EventoSocietarioEnum.Constituicao,
          Description = "Constituição"
        }
      };
        }
         #endregion (Events)
    }
}
