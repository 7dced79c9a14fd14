/*
 * Defines the lookup table of card brands (bandeiras) keyed by CartoesCreditoBandeiraEnum. The
 * constructor subscribes a handler to the OnBeforeLoadValues event declared on the base. Whenever
 * that event fires, the handler replaces InicialValues with a fresh list of entries, each pairing
 * an enum member with its display label. The stored brand code read by
 * CartoesCredito.CartoesCreditoBandeiraEnum is cast to this same enum, so the two must stay in
 * step.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.CartoesDeCredito
{
    /// <summary>
    /// Generic over the brand enum, so each entry's ID is typed as CartoesCreditoBandeiraEnum
    /// rather than a bare int.
    /// </summary>
    public class CartoesCreditoBandeira : TableAdapterDomain<CartoesCreditoBandeiraEnum>
    {
        public CartoesCreditoBandeira()
            : base(Definition.TableName)
        {
            // The subscription is made in the constructor, so every instance, including each entry
            // created inside the handler, carries its own handler. Those inner handlers only run
            // if the event fires on those instances.
            OnBeforeLoadValues += this.CartoesCreditoBandeira_OnBeforeLoadValues;
        }

        /// <summary>
        /// Ignores both the sender and the event args. It assigns a new list on each call, so a
        /// repeated firing rebuilds the same 29 entries rather than appending to the earlier list.
        /// </summary>
        private void CartoesCreditoBandeira_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Holds 29 entries, from NaoDefinido first to Outros last. To add a brand, add an enum
            // member and a matching entry here, or that code has no label in this list.
            InicialValues = new List<TableAdapter>
            {
                new CartoesCreditoBandeira
                {
                    // Each entry sets ID to the enum member and Description to the text shown for
                    // it. For example, American Express is written with a space while the enum
                    // member has none.
                    ID = CartoesCreditoBandeiraEnum.NaoDefinido,
                    Description = "Não Definido"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Visa,
                    Description = "Visa"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.MasterCard,
                    Description = "MasterCard"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.AmericanExpress,
                    Description = "American Express"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Sorocred,
                    Description = "Sorocred"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.DinersClub,
                    Description = "Diners Club"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Elo,
                    Description = "Elo"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Hipercard,
                    Description = "Hipercard"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Aura,
                    Description = "Aura"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Cabal,
                    Description = "Cabal"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Alelo,
                    Description = "Alelo"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.BanesCard,
                    Description = "Banes Card"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.CalCard,
                    Description = "CalCard"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Credz,
                    Description = "Credz"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Discover,
                    Description = "Discover"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.GoodCard,
                    Description = "GoodCard"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.GreenCard,
                    Description = "GreenCard"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Hiper,
                    Description = "Hiper"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.JcB,
                    Description = "JcB"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Mais,
                    Description = "Mais"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.MaxVan,
                    Description = "MaxVan"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Policard,
                    Description = "Policard"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.RedeCompras,
                    Description = "RedeCompras"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Sodexo,
                    Description = "Sodexo"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.ValeCard,
                    Description = "ValeCard"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Verocheque,
                    Description = "Verocheque"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.VR,
                    Description = "VR"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Ticket,
                    Description = "Ticket"
                },
                new CartoesCreditoBandeira
                {
                    ID = CartoesCreditoBandeiraEnum.Outros,
                    Description = "Outros"
                }
            };
        }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CartoesCreditoBandeira";
        }
    }
}
