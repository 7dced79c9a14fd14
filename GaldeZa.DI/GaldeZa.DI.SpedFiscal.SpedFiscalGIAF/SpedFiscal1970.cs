/*
 * Maps one row of the SpedFiscal1970 table and keeps an in-memory list of SpedFiscal1975 child
 * rows linked through their Registro1970Id. As in SpedFiscal1960, each column is a private
 * TableAdapterField named from FieldsName and FieldsDescription and accessed through typed
 * properties. The parameterless constructor zeroes the Decimal columns, creates an empty child
 * list and attaches handlers to the base's add, update and remove events. After the parent is
 * added or updated, each child gets the parent's ID and the list is saved; after removal, each
 * child is removed. PreencherLinhas replaces the list with rows read for this ID.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI;

namespace GaldeZa.DI.SpedFiscal.SpedFiscalGIAF
{
    /// <summary>
    /// Unlike SpedFiscal1960, this class holds child rows. Through the handlers below, its add,
    /// update and remove reach those child rows as well as its own table.
    /// </summary>
    public class SpedFiscal1970 : TableAdapter
    {

        /// <summary>
        /// As in SpedFiscal1960, ID is the only field built with the extra arguments. Its value is
        /// what the save handler copies into every child's Registro1970Id.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataLancamento = new TableAdapterField(FieldsName.DataLancamento, FieldsDescription.DataLancamento, DbType.Date);
        /// <summary>
        /// IndicadorSubApuracao is the only text column here, built with the overload that takes
        /// the number 10; this table has no CodInfAdicional column.
        /// </summary>
        private TableAdapterField _IndicadorSubApuracao = new TableAdapterField(FieldsName.IndicadorSubApuracao, FieldsDescription.IndicadorSubApuracao, 10);
        /// <summary>
        /// Ten Decimal columns start here and end at _SaldoDevedorICMSAposDeducoesIncentivo, and
        /// the parameterless constructor zeroes all ten. None is computed from another in this
        /// class, so ICMSDiferidoImportacoes, CreditoPresumidoSaidasForaEstado and both balances
        /// hold whatever the caller assigns.
        /// </summary>
        private TableAdapterField _ImportacoesICMSDiferido = new TableAdapterField(FieldsName.ImportacoesICMSDiferido, FieldsDescription.ImportacoesICMSDiferido, DbType.Decimal);
        private TableAdapterField _ICMSDiferidoImportacoes = new TableAdapterField(FieldsName.ICMSDiferidoImportacoes, FieldsDescription.ICMSDiferidoImportacoes, DbType.Decimal);
        private TableAdapterField _SaidasNaoIncentivadasPI = new TableAdapterField(FieldsName.SaidasNaoIncentivadasPI, FieldsDescription.SaidasNaoIncentivadasPI, DbType.Decimal);
        private TableAdapterField _PercentualIncentivoSaidasForaEstado = new TableAdapterField(FieldsName.PercentualIncentivoSaidasForaEstado, FieldsDescription.PercentualIncentivoSaidasForaEstado, DbType.Decimal);
        private TableAdapterField _SaidasIncentivadasPIForaEstado = new TableAdapterField(FieldsName.SaidasIncentivadasPIForaEstado, FieldsDescription.SaidasIncentivadasPIForaEstado, DbType.Decimal);
        private TableAdapterField _ICMSSaidasIncentivadasPIForaEstado = new TableAdapterField(FieldsName.ICMSSaidasIncentivadasPIForaEstado, FieldsDescription.ICMSSaidasIncentivadasPIForaEstado, DbType.Decimal);
        private TableAdapterField _CreditoPresumidoSaidasForaEstado = new TableAdapterField(FieldsName.CreditoPresumidoSaidasForaEstado, FieldsDescription.CreditoPresumidoSaidasForaEstado, DbType.Decimal);
        private TableAdapterField _DeducaoIncentivoImportacao = new TableAdapterField(FieldsName.DeducaoIncentivoImportacao, FieldsDescription.DeducaoIncentivoImportacao, DbType.Decimal);
        private TableAdapterField _SaldoDevedorICMSAntesDeducoesIncentivo = new TableAdapterField(FieldsName.SaldoDevedorICMSAntesDeducoesIncentivo, FieldsDescription.SaldoDevedorICMSAntesDeducoesIncentivo, DbType.Decimal);
        private TableAdapterField _SaldoDevedorICMSAposDeducoesIncentivo = new TableAdapterField(FieldsName.SaldoDevedorICMSAposDeducoesIncentivo, FieldsDescription.SaldoDevedorICMSAposDeducoesIncentivo, DbType.Decimal);
        private TableAdapterField _PeriodoApuracaoId = new TableAdapterField(FieldsName.PeriodoApuracaoId, FieldsDescription.PeriodoApuracaoId, DbType.Int32);

        /// <summary>
        /// The table name is handed to the base only by the parameterless constructor.
        /// </summary>
        public struct Definition { public static readonly string TableName = "SpedFiscal1970"; }
        /// <summary>
        /// Each value equals its member name. The child-side column used to select rows for this
        /// parent is SpedFiscal1975.FieldsName.Registro1970Id, not a member here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataLancamento = "DataLancamento";
            public static readonly string IndicadorSubApuracao = "IndicadorSubApuracao";
            public static readonly string ImportacoesICMSDiferido = "ImportacoesICMSDiferido";
            public static readonly string ICMSDiferidoImportacoes = "ICMSDiferidoImportacoes";
            public static readonly string SaidasNaoIncentivadasPI = "SaidasNaoIncentivadasPI";
            public static readonly string PercentualIncentivoSaidasForaEstado = "PercentualIncentivoSaidasForaEstado";
            public static readonly string SaidasIncentivadasPIForaEstado = "SaidasIncentivadasPIForaEstado";
            public static readonly string ICMSSaidasIncentivadasPIForaEstado = "ICMSSaidasIncentivadasPIForaEstado";
            public static readonly string CreditoPresumidoSaidasForaEstado = "CreditoPresumidoSaidasForaEstado";
            public static readonly string DeducaoIncentivoImportacao = "DeducaoIncentivoImportacao";
            public static readonly string SaldoDevedorICMSAntesDeducoesIncentivo = "SaldoDevedorICMSAntesDeducoesIncentivo";
            public static readonly string SaldoDevedorICMSAposDeducoesIncentivo = "SaldoDevedorICMSAposDeducoesIncentivo";
            public static readonly string PeriodoApuracaoId = "PeriodoApuracaoId";

        }

        /// <summary>
        /// Labels passed as each field's description; they are text only and play no part in
        /// linking parent and children.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataLancamento = "Data Lancamento";
            public static readonly string IndicadorSubApuracao = "Indicador Sub-apuração Tipo Benefício";
            public static readonly string ImportacoesICMSDiferido = "Importações Com ICMS Diferido";
            public static readonly string ICMSDiferidoImportacoes = "ICMS Diferido nas Importações";
            public static readonly string SaidasNaoIncentivadasPI = "Saídas Não Incentivadas PI";
            public static readonly string PercentualIncentivoSaidasForaEstado = "Percentual Incentivo Saídas Fora do Estado";
            public static readonly string SaidasIncentivadasPIForaEstado = "Saídas Incentivadas PI Fora do Estado ";
            public static readonly string ICMSSaidasIncentivadasPIForaEstado = "ICMS Saídas Incentivadas PI Fora do Estado";
            public static readonly string CreditoPresumidoSaidasForaEstado = "Crédito Presumido Saídas Fora do Estado";
            public static readonly string DeducaoIncentivoImportacao = "Dedução Incentivo da Importação";
            public static readonly string SaldoDevedorICMSAntesDeducoesIncentivo = "Saldo Devedor ICMS Antes das Deduções Incentivo";
            public static readonly string SaldoDevedorICMSAposDeducoesIncentivo = "Saldo Devedor ICMS Após Deduções Incentivo";
            public static readonly string PeriodoApuracaoId = "Nº Periodo Apuração";

        }

        /// <summary>
        /// The body runs in a fixed order: zero the amounts, create the child list, then subscribe
        /// the handlers. The list must exist before any add, update or remove fires, because every
        /// handler calls ForEach on it and a null list would throw a NullReferenceException.
        /// </summary>
        public SpedFiscal1970() : base(Definition.TableName, false)
        {
            ImportacoesICMSDiferido = decimal.Zero;
            ICMSDiferidoImportacoes = decimal.Zero;
            SaidasNaoIncentivadasPI = decimal.Zero;
            PercentualIncentivoSaidasForaEstado = decimal.Zero;
            SaidasIncentivadasPIForaEstado = decimal.Zero;
            ICMSSaidasIncentivadasPIForaEstado = decimal.Zero;
            CreditoPresumidoSaidasForaEstado = decimal.Zero;
            DeducaoIncentivoImportacao = decimal.Zero;
            SaldoDevedorICMSAntesDeducoesIncentivo = decimal.Zero;
            SaldoDevedorICMSAposDeducoesIncentivo = decimal.Zero;

            // Starts empty, so saving a new parent with no children runs the ForEach calls over
            // nothing and passes an empty list to SaveLines.
            RegistrosSpedFiscal1975 = new List<SpedFiscal1975>();

            // Add and update share one handler, because in both cases the children must carry the
            // parent's current ID and be written after the parent row.
            OnAfterAdd += new TableAdapterEventHandler(SpedFiscal1970_OnAfterSave);
            OnAfterUpdate += new TableAdapterEventHandler(SpedFiscal1970_OnAfterSave);
            // Removal reaches only children present in RegistrosSpedFiscal1975. Rows never loaded
            // with PreencherLinhas or added to the list are not touched by this handler.
            OnAfterRemove += new TableAdapterEventHandler(SpedFiscal1970_OnAfterRemove);

        }

        /// <summary>
        /// With no base(...) clause, this runs the base's parameterless constructor and none of the
        /// body above: no zeroing, no new child list and no event subscriptions. Unless
        /// CopyBy&lt;SpedFiscal1970&gt; fills RegistrosSpedFiscal1975, the list stays null and the
        /// copy has no add, update or remove handlers.
        /// </summary>
        public SpedFiscal1970(SpedFiscal1970 spedFiscal1970)
        {
            CopyBy<SpedFiscal1970>(spedFiscal1970);
        }

        /// <summary>
        /// Runs after the base has removed this row, and calls each child's own Remove in list
        /// order. An empty list removes nothing. An exception from one child's Remove ends the
        /// loop, so later children are left in place.
        /// </summary>
        private void SpedFiscal1970_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            RegistrosSpedFiscal1975.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Runs after both add and update, and the order of its three steps matters. Children
        /// receive the parent ID first, are then saved, and only then are marked eState.Normal.
        /// </summary>
        private void SpedFiscal1970_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Example: a parent saved with ID 42 and two children sets both children's
            // Registro1970Id to 42 here, before SaveLines writes them. Doing this after the call
            // would write them with their previous Registro1970Id.
            RegistrosSpedFiscal1975.ForEach(c => c.Registro1970Id = ID);
            // The whole list is handed over, including children that were already stored. How each
            // child is written is decided by SaveLines in the base.
            SaveLines<SpedFiscal1975>(RegistrosSpedFiscal1975);
            // Runs only after SaveLines returns. If SaveLines throws, this line is skipped and
            // every child keeps the StateRecord it had before the save.
            RegistrosSpedFiscal1975.ForEach(c => c.StateRecord = eState.Normal);
        }

        /// <summary>
        /// ID <para/>
        /// ID
        /// </summary>
        public Int32 ID { get => _ID.GetInt32(); set => _ID.Value = value; }

        /// <summary>
        /// EntidadeId <para/>
        /// Entidade
        /// </summary>
        public Int32 EntidadeId { get => _EntidadeId.GetInt32(); set => _EntidadeId.Value = value; }


        /// <summary>
        ///  DataLancamento <para/>
        /// Data Lancamento 
        /// </summary>
        public DateTime DataLancamento { get => _DataLancamento.GetDateTime(); set => _DataLancamento.Value = value; }


        /// <summary>
        ///  IndicadorSubApuracao <para/>
        /// Indicador Sub-apuração Tipo Benefício
        /// </summary>
        public String IndicadorSubApuracao { get => _IndicadorSubApuracao.GetString(); set => _IndicadorSubApuracao.Value = value; }


        /// <summary>
        ///  ImportacoesICMSDiferido <para/>
        /// Importações Com ICMS Diferido
        /// </summary>
        public Decimal ImportacoesICMSDiferido { get => _ImportacoesICMSDiferido.GetDecimal(); set => _ImportacoesICMSDiferido.Value = value; }


        /// <summary>
        ///  ICMSDiferidoImportacoes <para/>
        /// ICMS Diferido nas Importações
        /// </summary>
        public Decimal ICMSDiferidoImportacoes { get => _ICMSDiferidoImportacoes.GetDecimal(); set => _ICMSDiferidoImportacoes.Value = value; }


        /// <summary>
        ///  SaidasNaoIncentivadasPI <para/>
        /// Saídas Não Incentivadas PI
        /// </summary>
        public Decimal SaidasNaoIncentivadasPI { get => _SaidasNaoIncentivadasPI.GetDecimal(); set => _SaidasNaoIncentivadasPI.Value = value; }


        /// <summary>
        ///  PercentualIncentivoSaidasForaEstado <para/>
        /// Percentual Incentivo Saídas Fora do Estado
        /// </summary>
        public Decimal PercentualIncentivoSaidasForaEstado { get => _PercentualIncentivoSaidasForaEstado.GetDecimal(); set => _PercentualIncentivoSaidasForaEstado.Value = value; }


        /// <summary>
        ///  SaidasIncentivadasPIForaEstado <para/>
        /// Saídas Incentivadas PI Fora do Estado 
        /// </summary>
        public Decimal SaidasIncentivadasPIForaEstado { get => _SaidasIncentivadasPIForaEstado.GetDecimal(); set => _SaidasIncentivadasPIForaEstado.Value = value; }


        /// <summary>
        ///  ICMSSaidasIncentivadasPIForaEstado <para/>
        /// ICMS Saídas Incentivadas PI Fora do Estado
        /// </summary>
        public Decimal ICMSSaidasIncentivadasPIForaEstado { get => _ICMSSaidasIncentivadasPIForaEstado.GetDecimal(); set => _ICMSSaidasIncentivadasPIForaEstado.Value = value; }


        /// <summary>
        ///  CreditoPresumidoSaidasForaEstado <para/>
        /// Crédito Presumido Saídas Fora do Estado
        /// </summary>
        public Decimal CreditoPresumidoSaidasForaEstado { get => _CreditoPresumidoSaidasForaEstado.GetDecimal(); set => _CreditoPresumidoSaidasForaEstado.Value = value; }


        /// <summary>
        ///  DeducaoIncentivoImportacao <para/>
        /// Dedução Incentivo da Importação
        /// </summary>
        public Decimal DeducaoIncentivoImportacao { get => _DeducaoIncentivoImportacao.GetDecimal(); set => _DeducaoIncentivoImportacao.Value = value; }


        /// <summary>
        ///  SaldoDevedorICMSAntesDeducoesIncentivo <para/>
        /// Saldo Devedor ICMS Antes das Deduções Incentivo
        /// </summary>
        public Decimal SaldoDevedorICMSAntesDeducoesIncentivo { get => _SaldoDevedorICMSAntesDeducoesIncentivo.GetDecimal(); set => _SaldoDevedorICMSAntesDeducoesIncentivo.Value = value; }


        /// <summary>
        /// SaldoDevedorICMSAposDeducoesIncentivo <para/>
        /// Saldo Devedor ICMS Após Deduções Incentivo
        /// </summary>
        public Decimal SaldoDevedorICMSAposDeducoesIncentivo { get => _SaldoDevedorICMSAposDeducoesIncentivo.GetDecimal(); set => _SaldoDevedorICMSAposDeducoesIncentivo.Value = value; }


        /// <summary>
        /// PeriodoApuracaoId <para/>
        /// Nº Periodo Apuração
        /// </summary>
        public Int32 PeriodoApuracaoId { get => _PeriodoApuracaoId.GetInt32(); set => _PeriodoApuracaoId.Value = value; }


        /// <summary>
        /// RegistrosSpedFiscal1975 <para/>
        /// </summary>
        public List<SpedFiscal1975> RegistrosSpedFiscal1975 { get; set; }

        /// <summary>
        /// Replaces RegistrosSpedFiscal1975 with a new list read from DBTaxOne, so the previous
        /// list object, and any unsaved children in it, no longer belong to this parent. Call it
        /// after ID is set, since ID is the value handed to the query.
        /// </summary>
        public void PreencherLinhas()
        {
            // GetAll receives this row's ID together with the child's Registro1970Id column name.
            // ToList turns the result into a List, which the handlers need because they call
            // List.ForEach.
            RegistrosSpedFiscal1975 = DBTaxOne.GetAll<SpedFiscal1975>(ID, SpedFiscal1975.FieldsName.Registro1970Id).ToList<SpedFiscal1975>();
            // Loaded children are marked eState.Synced, a different state from the eState.Normal
            // that the save handler sets after writing them.
            RegistrosSpedFiscal1975.ForEach(c => c.StateRecord = eState.Synced);

        }
    }
}
