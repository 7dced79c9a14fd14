/*
 * Supplies the F120 credit-type options: none, amortization and depreciation. The constructor
 * subscribes a handler that fills InicialValues when OnBeforeLoadValues is raised, using the
 * constants below as descriptions.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class TipoCreditoF120 : TableAdapterDomain<TipoCreditoF120Enum>
    {
        #region Declarações

        /// <summary>
        /// Public const text is compiled into callers, so edits need those callers rebuilt. The
        /// constant None pairs with the enum member Nenhum, so the names differ between the two.
        /// </summary>
        public const string None = "Nenhum";
        public const string Amortizacao = "Amortização";
        public const string Depreciacao = "Depreciação";

        #endregion Declarações

        #region Construtores

        public TipoCreditoF120() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoCreditoF120_OnBeforeLoadValues;
        }

        #endregion Construtores

        #region Eventos

        private void TipoCreditoF120_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new TipoCreditoF120 {ID = TipoCreditoF120Enum.Nenhum, Description = None},
                new TipoCreditoF120 {ID = TipoCreditoF120Enum.Amortizacao, Description = Amortizacao},
                new TipoCreditoF120 {ID = TipoCreditoF120Enum.Depreciacao, Description = Depreciacao},
            };
        }

        #endregion Eventos

        #region Estruturas
        public struct Definition
        {
            public static readonly string TableName = "TipoCreditoF120";
        }
        #endregion
    }
}
