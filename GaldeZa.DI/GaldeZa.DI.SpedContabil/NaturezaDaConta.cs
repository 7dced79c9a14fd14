/*
 * Defines the NaturezaDaConta lookup table. The constructor passes "NaturezaDaConta" as the table
 * name and attaches a handler to OnBeforeLoadValues. When the event fires, the handler replaces
 * InicialValues with six fixed NaturezaDaContaEnum entries, with Outras listed last.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil
{
    public class NaturezaDaConta :
   TableAdapterDomain<NaturezaDaContaEnum>
    {
        #region public Constructors

        public NaturezaDaConta() : base("NaturezaDaConta")
        {
            OnBeforeLoadValues += NaturezaDaConta_OnBeforeLoadValues;
        }
        #endregion public Constructors

        #region Private (Events)
        private void NaturezaDaConta_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list is assigned on each firing, so these six entries are the whole set; an
            // enum value left out here has no entry.
            InicialValues = new List<TableAdapter>
      {
        new NaturezaDaConta {
          ID = NaturezaDaContaEnum.ContasDeAtivos,
          Description = "Contas de Ativos"
        },
        new NaturezaDaConta {
          ID = NaturezaDaContaEnum.ContasDePassivo,
          Description = "Contas de Passivos"
        },
        new NaturezaDaConta {
          ID = NaturezaDaContaEnum.PatrimonioLiquido,
          Description = "Patrimônio Liqueido"
        },
        new NaturezaDaConta {
          ID = NaturezaDaContaEnum.ContasDeResultado,
          Description = "Contas de Resultado"
        },
        new NaturezaDaConta {
          ID = NaturezaDaContaEnum.ContasDeCompensacao,
          Description = "Contas de Compensação"
        },
        new NaturezaDaConta {
          ID = NaturezaDaContaEnum.Outras,
          Description = "Outras"
        }
      };
        }
         #endregion (Events)
    }
}
