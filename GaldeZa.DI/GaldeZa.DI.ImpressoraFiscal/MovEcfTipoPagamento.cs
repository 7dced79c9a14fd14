/*
 * Supplies the payment types as a TableAdapterDomain keyed by MovEcfTipoPagamentoEnum, and adds a
 * TipoPagamentoValidador column to each entry. OnBeforeLoadValues, hooked in the constructor, sets
 * InicialValues to twenty-one entries. Each entry pairs an enum value with a description and an
 * IndicadorPagamentoSped constant, brought in by the static using of GaldeZa.DI.Sped.Consts. That
 * constant sorts every payment type into AVista, APrazo or Outros.
 */
namespace GaldeZa.DI.ImpressoraFiscal
{
    using System.Collections.Generic;
    using System.Data;
    using Obberel.DI;
    using static GaldeZa.DI.Sped.Consts;

    public class MovEcfTipoPagamento : TableAdapterDomain<MovEcfTipoPagamentoEnum>
    {
        public MovEcfTipoPagamento()
            : base(Definition.TableName)
        {
            // Subscribes on every construction, including each entry the handler creates and the
            // copy constructor's call to this().
            OnBeforeLoadValues += ProcessStatus_OnBeforeLoadValues;
        }

        #region Propriedades

        /// <summary>
        /// This is declared below the constructor, but as an instance field initializer it runs
        /// before any constructor body. The field therefore already exists when the handler is
        /// hooked or when CopyBy runs.
        /// </summary>
        private readonly TableAdapterField m_TipoPagamentoValidador = new TableAdapterField(FieldsName.TipoPagamentoValidador, FieldsDescription.TipoPagamentoValidador, DbType.Int32);

        /// <summary>
        /// Stored as Int32, so each IndicadorPagamentoSped value must be an int, or convert
        /// implicitly to one, for the assignments below to compile.
        /// </summary>
        public int TipoPagamentoValidador
        {
            get { return m_TipoPagamentoValidador.GetInt32(); }
            set { m_TipoPagamentoValidador.Value = value; }
        }

        #endregion

        void ProcessStatus_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Six types map to AVista: Dinheiro, CartaoDeDebito, DepositoBancario, PixDinamico,
            // PixEstatico and TransferenciaBancariaCarteiraDigital. Two map to APrazo:
            // CartaoDeCredito and BoletoBancario. The other thirteen, None and Outros included,
            // map to Outros. So a credit card entry carries APrazo while a debit card entry
            // carries AVista. CreditoLoja and CreditoEmLoja are separate enum values with separate
            // rows, both mapped to Outros. Any new enum value needs its own line here to get a
            // description and an indicator.
            InicialValues = new List<TableAdapter>
            {
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.None,                            Description = "Não informado",                                      TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.Dinheiro,                        Description = "Dinheiro",                                          TipoPagamentoValidador = IndicadorPagamentoSped.AVista},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.Cheque,                          Description = "Cheque",                                            TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.CartaoDeCredito,                 Description = "Cartão de Crédito",                                 TipoPagamentoValidador = IndicadorPagamentoSped.APrazo},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.CartaoDeDebito,                  Description = "Cartão de Débito",                                  TipoPagamentoValidador = IndicadorPagamentoSped.AVista},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.CreditoLoja,                     Description = "Crédito Loja",                                      TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.ValeAlimentacao,                 Description = "Vale Alimentação",                                  TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.ValeRefeicao,                    Description = "Vale Refeição",                                     TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.ValePresente,                    Description = "Vale Presente",                                     TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.ValeCombustivel,                 Description = "Vale Combustível",                                  TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.DuplicataMercantil,              Description = "Duplicata Mercantil",                               TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.BoletoBancario,                  Description = "Boleto Bancário",                                   TipoPagamentoValidador = IndicadorPagamentoSped.APrazo},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.DepositoBancario,                Description = "Depósito Bancário",                                 TipoPagamentoValidador = IndicadorPagamentoSped.AVista},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.PixDinamico,                     Description = "Pagamento Instantêneo (PIX) - Dinâmico",            TipoPagamentoValidador = IndicadorPagamentoSped.AVista},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.TransferenciaBancariaCarteiraDigital, Description = "Transferência bancária, Carteiraa Digital",         TipoPagamentoValidador = IndicadorPagamentoSped.AVista},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.ProgramaFidelidade,              Description = "Programa de fidelidade, Cashback, Credíto Virtual", TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.PixEstatico,                     Description = "Pagamento Instantêneo (PIX) - Estático",            TipoPagamentoValidador = IndicadorPagamentoSped.AVista},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.CreditoEmLoja,                   Description = "Crédito em Loja",                                   TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.PagametnoEletronicoNaoInformado, Description = "Pagamento Eletrônico não informado - falha de hardware do sistema emissor", TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.SemPagamento,                    Description = "Sem Pagamento",                                     TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
                new MovEcfTipoPagamento { ID = MovEcfTipoPagamentoEnum.Outros,                          Description = "Outros",                                             TipoPagamentoValidador = IndicadorPagamentoSped.Outros},
            };
        }

        /// <summary>
        /// Chains to this() first so the table name, the extra field and the handler are in place
        /// before CopyBy receives pMovEcfTipoPagamento.
        /// </summary>
        public MovEcfTipoPagamento(MovEcfTipoPagamento pMovEcfTipoPagamento)
            : this()
        {
            CopyBy(pMovEcfTipoPagamento);
        }

        /// <summary>
        /// TableName is handed to the base constructor and names the backing table.
        /// </summary>
        public struct Definition
        {
            public readonly static string TableName = "MovEcfTipoPagamento";
        }

        /// <summary>
        /// TipoPagamentoValidador is the column name passed to m_TipoPagamentoValidador; ID and
        /// Description sit beside it under the same scheme.
        /// </summary>
        public struct FieldsName
        {
            public readonly static string ID = "ID";
            public readonly static string Description = "Description";
            public readonly static string TipoPagamentoValidador = "TipoPagamentoValidador";
        }

        /// <summary>
        /// Display labels for the same columns; m_TipoPagamentoValidador takes its label from here.
        /// </summary>
        public struct FieldsDescription
        {
            public readonly static string ID = "Código";
            public readonly static string Description = "Descrição";
            public readonly static string TipoPagamentoValidador = "Tipo de Pagamento Validador";
        }
    }
}
