/*
 * Supplies the card brands for ECF payments as a TableAdapterDomain keyed by
 * MovEcfBandCartaoPagamentoEnum and backed by the MovEcfBandCartaoPagamento table. The constructor
 * hooks OnBeforeLoadValues so the brand list is set into InicialValues when the base fires that
 * event. A copy constructor builds a new instance and passes the source to CopyBy.
 */
namespace GaldeZa.DI.ImpressoraFiscal
{
    using System.Collections.Generic;
    using Obberel.DI;

    public class MovEcfBandCartaoPagamento : TableAdapterDomain<MovEcfBandCartaoPagamentoEnum>
    {
        public MovEcfBandCartaoPagamento()
            : base(Definition.TableName)
        {
            // Subscribes on every construction, including the entries created inside the handler
            // and the copy constructor's call to this().
            OnBeforeLoadValues += Process_OnBeforeLoadValues;
        }

        void Process_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Eleven entries: None ("Não informado") first, nine named card brands, and Outros
            // last as the catch-all. A new enum value has no description in this list until an
            // entry is added here.
            InicialValues = new List<TableAdapter> 
                { 
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.None, Description = "Não informado" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.Visa, Description = "Visa" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.MasterCard, Description = "MasterCard" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.AmericanExpress, Description = "AmericanExpress" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.Sorocred, Description = "Sorocred" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.DinersClub, Description = "DinersClub" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.Elo, Description = "Elo" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.Hipercard, Description = "Hipercard" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.Aura, Description = "Aura" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.Cabal, Description = "Cabal" },
                    new MovEcfBandCartaoPagamento { ID = MovEcfBandCartaoPagamentoEnum.Outros, Description = "Outros" },
                };
        }

        /// <summary>
        /// Chains to this() first so the table name and event handler are in place before CopyBy
        /// receives pMovEcfBandCartaoPagamento.
        /// </summary>
        public MovEcfBandCartaoPagamento(MovEcfBandCartaoPagamento pMovEcfBandCartaoPagamento)
            : this()
        {
            CopyBy(pMovEcfBandCartaoPagamento);
        }

        public struct Definition
        {
            public readonly static string TableName = "MovEcfBandCartaoPagamento";
        }
    }
}
