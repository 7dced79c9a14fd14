/*
 * Maps one row of the PisCofinsM100 table to typed properties and keeps two in-memory lists of
 * child records, M105 and M110, linked back to it through PisCofinsM100Id. Each property reads and
 * writes a TableAdapterField that carries the column name, display label and database type. The
 * TableAdapter base's lifecycle events drive the persistence. Before an add or update, required
 * fields are checked. After an add or update, the children are stamped with this Id and saved.
 * After a remove, the children are reloaded from the database, marked removed and saved.
 * CarregarLinhas fills both lists; loading M110 also loads each M110's own M115 records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using GaldeZa.DI.PisCofins.Settings;
using Obberel.DI;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.PisCofins.Settings
{
    #region TableAdapter PisCofinsM100

    public class PisCofinsM100 : TableAdapter
    {
        /// <summary>
        /// Child M105 rows of this record. The list is filled only by CarregarRegistros105 or by a
        /// caller, and each load replaces the whole list rather than merging into it.
        /// </summary>
        public List<PisCofinsM105> RegistrosM105 { get; set; }

        /// <summary>
        /// Child M110 rows of this record. When they are loaded through CarregarRegistros110, each
        /// one also has its M115 records loaded.
        /// </summary>
        public List<PisCofinsM110> RegistrosM110 { get; set; }

        public PisCofinsM100() : base(Definition.TableName, false)
        {
           
            // Both lists start empty so the after-add handler can call ForEach on a fresh record
            // without a null check. An update on an instance whose lists were never loaded
            // therefore passes empty lists to SaveLines.
            this.RegistrosM105 = new List<PisCofinsM105>();
           
            this.RegistrosM110 = new List<PisCofinsM110>();

            // The same validation handler is wired to both add and update, so an update with a
            // missing required field fails the same way an insert does.
            OnBeforeAdd += PisCofinsM100_OnBeforeAdd;
            OnBeforeUpdate += PisCofinsM100_OnBeforeAdd;
            // The after-add handler is reused for updates. Every save of the parent re-stamps and
            // re-saves whatever children are currently in memory.
            OnAfterAdd += PisCofinsM100_OnAfterAdd;
            OnAfterUpdate += PisCofinsM100_OnAfterAdd;
            // Removal has its own handler because it works from the database copy of the children,
            // not from the in-memory lists.
            OnAfterRemove += PisCofinsM100_OnAfterRemove;
        }

        private void PisCofinsM100_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            // ValidarCampos throws on the first missing field, and the exception leaves this
            // handler before the add or update continues.
            ValidarCampos();
        }

        /// <summary>
        /// Chaining to this() first gives the copy its own empty lists and its own event
        /// subscriptions; CopyBy then takes values from the source instance.
        /// </summary>
        public PisCofinsM100(PisCofinsM100 ppisCofinsM100)
         : this()
        {
            CopyBy<PisCofinsM100>(ppisCofinsM100);
        }

        private void PisCofinsM100_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // This runs after the insert or update, so this.Id is read at that point and becomes
            // the foreign key of every M105 child before it is saved.
            RegistrosM105.ForEach(m => m.PisCofinsM100Id = this.Id);
            SaveLines<PisCofinsM105>(RegistrosM105);
            
            // The M110 children get the same parent Id stamp, after the M105 children have been
            // saved.
            RegistrosM110.ForEach(m => m.PisCofinsM100Id = this.Id);
            SaveLines<PisCofinsM110>(RegistrosM110);
        }

        private void PisCofinsM100_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Reloading from the database, instead of using the current lists, means stored
            // children that were never loaded are also included. Unsaved in-memory additions are
            // dropped by the reload.
            CarregarRegistros105();
            // Every reloaded M105 row is flagged as removed, so the following SaveLines call
            // handles them as deletions.
            RegistrosM105.SetState(eState.Removed);
            SaveLines<PisCofinsM105>(RegistrosM105);

            // Loading M110 this way also loads each M110's M115 records, before the M110 rows are
            // marked removed.
            CarregarRegistros110();
            RegistrosM110.SetState(eState.Removed);
            SaveLines<PisCofinsM110>(RegistrosM110);
        }
        /// <summary>
        /// Loads both child lists for the current Id, M105 first and then M110 with its nested M115
        /// records.
        /// </summary>
        public void CarregarLinhas()
        {
            CarregarRegistros105();
            CarregarRegistros110();
        }
        public void CarregarRegistros105()
        {
            // Queries M105 rows whose PisCofinsM100Id equals this.Id and replaces the list. On an
            // unsaved record whose Id is still 0, the filter is PisCofinsM100Id = 0.
            this.RegistrosM105 = DBTaxOne.GetAll<PisCofinsM105>(new KeyValuePair<string, object>(PisCofinsM105.FieldsName.PisCofinsM100Id, this.Id));
        }
        public void CarregarRegistros110()
        {
            this.RegistrosM110 = DBTaxOne.GetAll<PisCofinsM110>(new KeyValuePair<string, object>(PisCofinsM110.FieldsName.PisCofinsM100Id, this.Id));
            // Runs after the list is assigned, so each M110 row issues its own M115 load. Ten M110
            // rows mean ten further queries.
            RegistrosM110.ForEach(c =>
            {
                c.CarregarRegistros115();
            });
        }

        #region Struck para Nome da tabela no Banco de Dados

        /// <summary>
        /// Table name passed to the base constructor and used to bind this adapter to its table.
        /// </summary>
        public struct Definition
        {
            public static readonly String TableName = "PisCofinsM100";
        }

        #endregion


        #region Struck para Nome dos Campos da Tabela no Banco de Dados

        /// <summary>
        /// Column names used by the TableAdapterField definitions below. Renaming one changes the
        /// column the field maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String DocDate = "DocDate";
            public static readonly String TipoCredito = "TipoCredito";
            public static readonly String IndicadorCreditoOriundo = "IndicadorCreditoOriundo";
            public static readonly String ValorBaseCalculo = "ValorBaseCalculo";
            public static readonly String PercentualAliquota = "PercentualAliquota";
            public static readonly String QuantidadeBaseCalculo = "QuantidadeBaseCalculo";
            public static readonly String ValorAliquota = "ValorAliquota";
            public static readonly String ValorCreditoApurado = "ValorCreditoApurado";
            public static readonly String ValorAjusteAcrescimo = "ValorAjusteAcrescimo";
            public static readonly String ValorAjusteReducao = "ValorAjusteReducao";
            public static readonly String ValorCreditoDiferido = "ValorCreditoDiferido";
            public static readonly String IndicadorCreditoDisponivel = "IndicadorCreditoDisponivel";
            public static readonly String ValorCreditoDisponivel = "ValorCreditoDisponivel";
            public static readonly String ValorCreditoDescontado = "ValorCreditoDescontado";
            public static readonly String SaldoCreditos = "SaldoCreditos";
            public static readonly String PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly String GeradosManualmente = "GeradosManualmente";
        }

        #endregion

        #region Struck para apelido dos campos

        /// <summary>
        /// Display labels given to each TableAdapterField. The messages in ValidarCampos repeat
        /// some of these texts as literals, so a label change is not reflected there.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String EntidadeId = "Nº Entidade";
            public static readonly String DocDate = "Data de Operação";
            public static readonly String TipoCredito = "Tipo Crédito";
            public static readonly String IndicadorCreditoOriundo = "Indicador de Crédito Oriundo de";
            public static readonly String ValorBaseCalculo = "Valor da Base de Cálculo";
            public static readonly String PercentualAliquota = "Percentual da Alíquota do PIS/PASEP";
            public static readonly String QuantidadeBaseCalculo = "Quantidade da Base de Cálculo";
            public static readonly String ValorAliquota = "Valor da Alíquota do PIS/PASEP";
            public static readonly String ValorCreditoApurado = "Valor do Crédito Apurado";
            public static readonly String ValorAjusteAcrescimo = "Valor dos Ajustes de Acréscimo ";
            public static readonly String ValorAjusteReducao = "Valor dos Ajustes de Redução";
            public static readonly String ValorCreditoDiferido = "Valor do Crédito Diferido";
            public static readonly String IndicadorCreditoDisponivel = "Indicador de Crédito Disponível";
            public static readonly String ValorCreditoDisponivel = "Valor do Crédito Disponível";
            public static readonly String ValorCreditoDescontado = "Valor do Crédito Disponível, Descontado da Contribuição";
            public static readonly String SaldoCreditos = "Saldo de Créditos a utilizar em períodos futuros";
            public static readonly String PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly String GeradosManualmente = "Gerados Manualmente";
        }

        #endregion


        #region Campos

        /// <summary>
        /// The primary key, marked auto-increment and not null. Its value is what the child records
        /// store as PisCofinsM100Id.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true, notNull: true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        /// <summary>
        /// Built with the constructor overload that takes a number instead of a DbType, and read
        /// back through GetString.
        /// </summary>
        private TableAdapterField m_TipoCredito = new TableAdapterField(FieldsName.TipoCredito, FieldsDescription.TipoCredito, 3);
        private TableAdapterField m_IndicadorCreditoOriundo = new TableAdapterField(FieldsName.IndicadorCreditoOriundo, FieldsDescription.IndicadorCreditoOriundo, DbType.Int32);
        private TableAdapterField m_ValorBaseCalculo = new TableAdapterField(FieldsName.ValorBaseCalculo, FieldsDescription.ValorBaseCalculo, DbType.Decimal);
        private TableAdapterField m_PercentualAliquota = new TableAdapterField(FieldsName.PercentualAliquota, FieldsDescription.PercentualAliquota, DbType.Decimal);
        private TableAdapterField m_QuantidadeBaseCalculo = new TableAdapterField(FieldsName.QuantidadeBaseCalculo, FieldsDescription.QuantidadeBaseCalculo, DbType.Decimal);
        private TableAdapterField m_ValorAliquota = new TableAdapterField(FieldsName.ValorAliquota, FieldsDescription.ValorAliquota, DbType.Decimal);
        private TableAdapterField m_ValorCreditoApurado = new TableAdapterField(FieldsName.ValorCreditoApurado, FieldsDescription.ValorCreditoApurado, DbType.Decimal);
        private TableAdapterField m_ValorAjusteAcrescimo = new TableAdapterField(FieldsName.ValorAjusteAcrescimo, FieldsDescription.ValorAjusteAcrescimo, DbType.Decimal);
        private TableAdapterField m_ValorAjusteReducao = new TableAdapterField(FieldsName.ValorAjusteReducao, FieldsDescription.ValorAjusteReducao, DbType.Decimal);
        private TableAdapterField m_ValorCreditoDiferido = new TableAdapterField(FieldsName.ValorCreditoDiferido, FieldsDescription.ValorCreditoDiferido, DbType.Decimal);
        /// <summary>
        /// Uses the same number-based overload as TipoCredito and is read as a string;
        /// ValidarCampos requires it to be non-blank.
        /// </summary>
        private TableAdapterField m_IndicadorCreditoDisponivel = new TableAdapterField(FieldsName.IndicadorCreditoDisponivel, FieldsDescription.IndicadorCreditoDisponivel, 1);
        private TableAdapterField m_ValorCreditoDisponivel = new TableAdapterField(FieldsName.ValorCreditoDisponivel, FieldsDescription.ValorCreditoDisponivel, DbType.Decimal);
        private TableAdapterField m_ValorCreditoDescontado = new TableAdapterField(FieldsName.ValorCreditoDescontado, FieldsDescription.ValorCreditoDescontado, DbType.Decimal);
        private TableAdapterField m_SaldoCreditos = new TableAdapterField(FieldsName.SaldoCreditos, FieldsDescription.SaldoCreditos, DbType.Decimal);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        /// <summary>
        /// Boolean column, read through GetBoolean.
        /// </summary>
        private TableAdapterField m_GeradosManualmente = new TableAdapterField(FieldsName.GeradosManualmente, FieldsDescription.GeradosManualmente, DbType.Boolean);
        #endregion

        #region Propriedades

        /// <summary>
        /// Each property delegates to its backing field. The getter converts the stored value with
        /// the matching typed accessor, and the setter writes the raw value to Value.
        /// </summary>
        public Int32 Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public Int32 EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// An unset date reads back as DateTime.MinValue, which ValidarCampos treats as missing.
        /// </summary>
        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        public String TipoCredito
        {
            get { return m_TipoCredito.GetString(); }
            set { m_TipoCredito.Value = value; }
        }

        /// <summary>
        /// Compared against zero in ValidarCampos, so negative values are rejected.
        /// </summary>
        public Int32 IndicadorCreditoOriundo
        {
            get { return m_IndicadorCreditoOriundo.GetInt32(); }
            set { m_IndicadorCreditoOriundo.Value = value; }
        }

        public Decimal ValorBaseCalculo
        {
            get { return m_ValorBaseCalculo.GetDecimal(); }
            set { m_ValorBaseCalculo.Value = value; }
        }

        public Decimal PercentualAliquota
        {
            get { return m_PercentualAliquota.GetDecimal(); }
            set { m_PercentualAliquota.Value = value; }
        }

        public Decimal QuantidadeBaseCalculo
        {
            get { return m_QuantidadeBaseCalculo.GetDecimal(); }
            set { m_QuantidadeBaseCalculo.Value = value; }
        }

        public Decimal ValorAliquota
        {
            get { return m_ValorAliquota.GetDecimal(); }
            set { m_ValorAliquota.Value = value; }
        }

        public decimal ValorCreditoApurado
        {
            get { return m_ValorCreditoApurado.GetDecimal(); }
            set { m_ValorCreditoApurado.Value = value; }
        }

        public Decimal ValorAjusteAcrescimo
        {
            get { return m_ValorAjusteAcrescimo.GetDecimal(); }
            set { m_ValorAjusteAcrescimo.Value = value; }
        }

        public Decimal ValorAjusteReducao
        {
            get { return m_ValorAjusteReducao.GetDecimal(); }
            set { m_ValorAjusteReducao.Value = value; }
        }

        public Decimal ValorCreditoDiferido
        {
            get { return m_ValorCreditoDiferido.GetDecimal(); }
            set { m_ValorCreditoDiferido.Value = value; }
        }

        public String IndicadorCreditoDisponivel
        {
            get { return m_IndicadorCreditoDisponivel.GetString(); }
            set { m_IndicadorCreditoDisponivel.Value = value; }
        }

        public Decimal ValorCreditoDisponivel
        {
            get { return m_ValorCreditoDisponivel.GetDecimal(); }
            set { m_ValorCreditoDisponivel.Value = value; }
        }

        public Decimal ValorCreditoDescontado
        {
            get { return m_ValorCreditoDescontado.GetDecimal(); }
            set { m_ValorCreditoDescontado.Value = value; }
        }

        public Decimal SaldoCreditos
        {
            get { return m_SaldoCreditos.GetDecimal(); }
            set { m_SaldoCreditos.Value = value; }
        }

        public Int32 PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }

        public Boolean GeradosManualmente
        {
            get { return m_GeradosManualmente.GetBoolean(); }
            set { m_GeradosManualmente.Value = value; }
        }

        #endregion

        #region Métodos Auxiliares
        /// <summary>
        /// Runs the checks in order and stops at the first failure, so only one message is reported
        /// per save attempt.
        /// </summary>
        private void ValidarCampos()
        {
            // DateTime.MinValue is the default of DateTime, so a record whose date was never
            // assigned fails here.
            if (DocDate == DateTime.MinValue)
            {
                throw new Exception("O campo [Data de Operação] é obrigatório");
            }

            // Only negative values fail. For example, 0 passes and -1 throws.
            if(this.IndicadorCreditoOriundo < 0)
            {
                throw new Exception("O campo [Indicador de Crédito Oriundo de] é obrigatório");
            }

            // Rejects null, an empty string and whitespace-only text such as "  ".
            if (string.IsNullOrWhiteSpace(this.IndicadorCreditoDisponivel))
            {
                throw new Exception("O campo [Indicador de Crédito Disponível] é obrigatório");
            }

        }

        #endregion Métodos Auxiliares

    }

    #endregion
}
