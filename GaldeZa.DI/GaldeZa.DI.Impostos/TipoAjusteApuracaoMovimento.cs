/*
 * Defines the TipoAjusteApuracaoMovimento domain table over TipoAjusteApuracaoMovimentoEnum with
 * two fixed rows, Normal and Encerramento, supplied as InicialValues through OnBeforeLoadValues.
 * The copy constructor chains to the parameterless one first, so the handler is attached before
 * CopyBy runs with the given instance.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Impostos
{
    public class TipoAjusteApuracaoMovimento : TableAdapterDomain<TipoAjusteApuracaoMovimentoEnum>
    {
        // Constructors
        public TipoAjusteApuracaoMovimento() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoAjusteApuracaoMovimento_OnBeforeLoadValues;
        }

        public TipoAjusteApuracaoMovimento(TipoAjusteApuracaoMovimento tipoAjusteApuracaoMovimento) : this()
        {
            CopyBy(tipoAjusteApuracaoMovimento);
        }
        /// <summary>
        /// Referenced in the constructor's base call, so every instance uses this one table name.
        /// </summary>
        public struct Definition
        {
            // Fields
            public static readonly string TableName = "TipoAjusteApuracaoMovimento";
        }

        // EventHandlers
        private void TipoAjusteApuracaoMovimento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new TipoAjusteApuracaoMovimento  {ID = TipoAjusteApuracaoMovimentoEnum.Normal ,Description = "Normal"},
                new TipoAjusteApuracaoMovimento  {ID = TipoAjusteApuracaoMovimentoEnum.Encerramento ,Description = "Encerramento"}
            };
        }
    }
}
