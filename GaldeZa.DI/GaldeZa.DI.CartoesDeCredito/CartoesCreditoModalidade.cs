/*
 * Defines the lookup table of card modalities: none, debit or credit. A handler attached in the
 * constructor fills InicialValues when OnBeforeLoadValues fires.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.CartoesDeCredito
{
    /// <summary>
    /// The table name is a literal here, not taken from a Definition struct as in the sibling
    /// lookup classes.
    /// </summary>
    public class CartoesCreditoModalidade : TableAdapterDomain<CartoesCreditoModalidadeEnum>
    {
        public CartoesCreditoModalidade()
            : base("CartoesCreditoModalidade")
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a new three-entry list on each call.
        /// </summary>
        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
            {
                new CartoesCreditoModalidade
                {
                    // Labels keep their accents (Débito, Crédito), unlike the enum member names.
                    ID = CartoesCreditoModalidadeEnum.Nenhum,
                    Description = "Nenhum"
                },
                new CartoesCreditoModalidade
                {
                    ID = CartoesCreditoModalidadeEnum.Debito,
                    Description = "Débito"
                },
                new CartoesCreditoModalidade
                {
                    ID = CartoesCreditoModalidadeEnum.Credito,
                    Description = "Crédito"
                },
            };
        }
    }
}
