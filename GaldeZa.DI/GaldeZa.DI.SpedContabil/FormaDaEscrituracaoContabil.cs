/*
 * Defines the FormaDaEscrituracaoContabil lookup table. The constructor passes the name kept in
 * Definition to the base and subscribes OnOnBeforeLoadValues to OnBeforeLoadValues. That handler
 * sets InicialValues to four fixed FormaDaEscrituracaoContabilEnum entries.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil
{
    public class FormaDaEscrituracaoContabil :
   TableAdapterDomain<FormaDaEscrituracaoContabilEnum>
    {
        #region Public Constants
        /// <summary>
        /// Keeps the table name in one static readonly string, so the constructor and any other
        /// caller read the same value.
        /// </summary>
        public struct Definition
        {
            public static readonly string
                TableName = "FormaDaEscrituracaoContabil";
        }
        #endregion

        #region Constructors
        public FormaDaEscrituracaoContabil() :
            base(FormaDaEscrituracaoContabil.Definition.TableName)
        {
            // An explicit TableAdapterEventHandler delegate is used here; it has the same effect
            // as the method-group subscriptions used by the sibling lookup classes.
            OnBeforeLoadValues +=
                new TableAdapterEventHandler(
                          OnOnBeforeLoadValues);
        }
        #endregion

        #region Event Handlers
        private void OnOnBeforeLoadValues(object sender,
                TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Each description begins with a letter code, G, B, R or Z, followed by " - ". That
            // letter lives only in the Description text, while ID holds the enum value. The list
            // is rebuilt on every firing.
            InicialValues = new List<TableAdapter>
      {
        new FormaDaEscrituracaoContabil {
          ID = FormaDaEscrituracaoContabilEnum.LivroGeral,
          Description = "G - Livro Diário Geral"
        },
        new FormaDaEscrituracaoContabil {
          ID = FormaDaEscrituracaoContabilEnum.LivroBalancete,
          Description = "B - Livro de Balancetes Diários"
        },
        new FormaDaEscrituracaoContabil {
          ID = FormaDaEscrituracaoContabilEnum.LivroEscrituacaoResumida,
          Description = "R - Diário com Escrituração Resumida (vinculado à livro auxiliar)"
        },
        new FormaDaEscrituracaoContabil {
          ID = FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar,
          Description = "Z - Razão Auxiliar"
        }
      };
        }
        #endregion
    }
}
