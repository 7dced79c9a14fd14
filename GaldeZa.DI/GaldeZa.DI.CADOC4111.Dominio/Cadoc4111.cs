/*
 * Maps one header record of the Cadoc4111 table and keeps its SaldoContabilDiario lines in step
 * with it. Each column is a TableAdapterField keyed by a FieldsName string and read or written
 * through a typed property. Handlers wired in the constructor do three things: after an add or
 * update they stamp the header's Id on every line and save the lines, after a remove they remove
 * the lines, and after a select they reload the lines from the database. The
 * SaldosContabeisDiarios list is shared by these handlers, so whatever it holds when the header is
 * saved or removed is what gets saved or removed.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.CADOC4111.Dominio
{
    public class Cadoc4111 : TableAdapter
    {
        #region Propriedades

        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// Text columns pass a length instead of a DbType: CNPJ takes 20, TipoRemessa and
        /// PlanoCosif take 2, and the Bacen user and password fields take 100.
        /// </summary>
        private TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);

        private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);

        private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        private TableAdapterField _TipoRemessa = new TableAdapterField(FieldsName.TipoRemessa, FieldsDescription.TipoRemessa, 2);

        private TableAdapterField _UnidadeMedida = new TableAdapterField(FieldsName.UnidadeMedida, FieldsDescription.UnidadeMedida, DbType.Decimal);

        /// <summary>
        /// PlanoContasCosifPeriodo queries this column with its own Id before it lets itself be
        /// removed, so this value links a header to a chart period.
        /// </summary>
        private TableAdapterField _PlanoCosif = new TableAdapterField(FieldsName.PlanoCosif, FieldsDescription.PlanoCosif, 2);

        private TableAdapterField _TipoAmbiente = new TableAdapterField(FieldsName.TipoAmbiente, FieldsDescription.TipoAmbiente, DbType.Int32);

        private TableAdapterField _UsuarioBacen = new TableAdapterField(FieldsName.UsuarioBacen, FieldsDescription.UsuarioBacen, 100);

        private TableAdapterField _SenhaBacen = new TableAdapterField(FieldsName.SenhaBacen, FieldsDescription.SenhaBacen, 100);

        #endregion

        #region Linhas

        /// <summary>
        /// PreencherLinhas fills this list after a select, and the after-add handler writes it
        /// back. It starts empty so the handlers can call ForEach without a null check, but setting
        /// it to null would make them throw.
        /// </summary>
        public List<SaldoContabilDiario> SaldosContabeisDiarios { get; set; } = new List<SaldoContabilDiario>();
        #endregion

        public Cadoc4111() : base(Definition.TableName)
        {
            OnAfterAdd += Cadoc4111_OnAfterAdd;
            // Update shares the add handler, so every update re-stamps and re-saves all lines
            // currently in the list, not only new ones.
            OnAfterUpdate += Cadoc4111_OnAfterAdd;
            // Removal touches only the lines held in memory at that moment, so lines that were
            // never loaded or assigned are left alone here.
            OnAfterRemove += Cadoc4111_OnAfterRemove;
            OnAfterSelect += Cadoc4111_OnAfterSelect;
        }



        /// <summary>
        /// Chains to the parameterless constructor first, so the table name is set and the event
        /// handlers are wired before CopyBy copies the other record's values.
        /// </summary>
        public Cadoc4111(Cadoc4111 cadoc4111) : this()
        {
            CopyBy(cadoc4111);
        }

        private void Cadoc4111_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // This runs after the header itself has been written, so each line gets the Id the
            // header carries at that point. For example, a header with Id 7 stamps 7 on every line
            // before SaveLines.
            SaldosContabeisDiarios.ForEach(c => c.Cadoc4111Id = this.Id);
            SaveLines(SaldosContabeisDiarios);
            // StateRecord is set to eState.Select only after SaveLines, so SaveLines still sees
            // the states the lines had when they were saved.
            SaldosContabeisDiarios.ForEach(c => c.StateRecord = eState.Select);
        }

        private void Cadoc4111_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            SaldosContabeisDiarios.ForEach(c => c.Remove());
        }

        private void Cadoc4111_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Reloading replaces any lines held before the select rather than merging with them.
            PreencherLinhas();
        }

        #region Property
        public int Id
        {
            get => _Id.GetInt32();
            set => _Id.Value = value;
        }

        public int EntidadeId
        {
            get => _EntidadeId.GetInt32();
            set => _EntidadeId.Value = value;
        }

        public string CNPJ
        {
            get => _CNPJ.GetString();
            set => _CNPJ.Value = value;
        }

        public DateTime DataInicial
        {
            get => _DataInicial.GetDateTime();
            set => _DataInicial.Value = value;
        }

        public DateTime DataFinal
        {
            get => _DataFinal.GetDateTime();
            set => _DataFinal.Value = value;
        }

        public string TipoRemessa
        {
            get => _TipoRemessa.GetString();
            set => _TipoRemessa.Value = value;
        }

        public string PlanoCosif
        {
            get => _PlanoCosif.GetString();
            set => _PlanoCosif.Value = value;
        }

        public decimal UnidadeMedida
        {
            get => _UnidadeMedida.GetDecimal();
            set => _UnidadeMedida.Value = value;
        }

        public int TipoAmbiente
        {
            get => _TipoAmbiente.GetInt32();
            set => _TipoAmbiente.Value = value;
        }

        public string UsuarioBacen
        {
            get => _UsuarioBacen.GetString();
            set => _UsuarioBacen.Value = value;
        }

        public string SenhaBacen
        {
            get => _SenhaBacen.GetString();
            set => _SenhaBacen.Value = value;
        }

        /// <summary>
        /// These two flags have no backing TableAdapterField and are not named in FieldsName,
        /// unlike the column properties above.
        /// </summary>
        public bool HouveAlteracaoData { get; set; }
        public bool HouveAlteracaoMovimentacaoContabil { get; set; }
        #endregion

        public void PreencherLinhas()
        {
            // Replaces the list with the SaldoContabilDiario records GetAll returns for this
            // header's Id against the Cadoc4111Id column. Any unsaved lines held before are
            // dropped.
            SaldosContabeisDiarios = DBGaldeZa.GetAll<SaldoContabilDiario>(Id, SaldoContabilDiario.FieldsName.Cadoc4111Id).ToList();
        }

        /// <summary>
        /// TableName is the value the constructor hands to the TableAdapter base.
        /// </summary>
        public struct Definition
        {
            #region Definitions

            public static readonly string TableName = "Cadoc4111";
            #endregion
        }

        /// <summary>
        /// Column names used as field keys, for example in Collumns lookups made from
        /// PlanoContasCosifPeriodo.
        /// </summary>
        public struct FieldsName
        {
            #region Fields

            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string TipoRemessa = "TipoRemessa";
            public static readonly string UnidadeMedida = "UnidadeMedida";
            public static readonly string PlanoCosif = "PlanoCosif";
            public static readonly string TipoAmbiente = "TipoAmbiente";
            public static readonly string UsuarioBacen = "UsuarioBacen";
            public static readonly string SenhaBacen = "SenhaBacen";
            #endregion
        }

        /// <summary>
        /// User-facing labels, paired with each field when it is built.
        /// </summary>
        public struct FieldsDescription
        {
            #region Description

            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string TipoRemessa = "Tipo Remessa";
            public static readonly string UnidadeMedida = "Unidade de Medida";
            public static readonly string PlanoCosif = "Plano COSIF";
            public static readonly string TipoAmbiente = "Tipo Ambiente";
            public static readonly string UsuarioBacen = "Nome Usuário";
            public static readonly string SenhaBacen = "Senha";
            #endregion
        }
    }
}
