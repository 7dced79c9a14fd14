/*
 * Maps one dated version of a COSIF chart for an entity and keeps its PlanoContasCosif rows in
 * step with it. Handlers wired in the constructor stamp the period's Id on each row and save them
 * after an add or update, reload them after a select, and remove them after the period is removed.
 * A before-remove handler also searches Cadoc4111 for records whose PlanoCosif column holds this
 * Id and throws if any exist. That check runs ahead of the after-remove handler that drops the
 * rows.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace GaldeZa.DI.CADOC4111.Dominio
{
    public class PlanoContasCosifPeriodo : TableAdapter
    {
        #region Propriedades

        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private TableAdapterField _DataVigencia = new TableAdapterField(FieldsName.DataVigencia, FieldsDescription.DataVigencia, DbType.DateTime);

        private TableAdapterField _ChkContaSintetica = new TableAdapterField(FieldsName.ChkContaSintetica, FieldsDescription.ChkContaSintetica, DbType.Boolean);
        #endregion

        #region Linhas

        /// <summary>
        /// Starts empty so the handlers can iterate it. PreencherLinhas replaces it after each
        /// select.
        /// </summary>
        public List<PlanoContasCosif> PlanosContasCosif { get; set; } = new List<PlanoContasCosif>();
        #endregion

        public PlanoContasCosifPeriodo() : base(Definition.TableName)
        {
            OnAfterAdd += PlanoContasCosifPeriodo_OnAfterAdd;
            // Update reuses the add handler, so every update re-stamps and re-saves all rows
            // currently in the list.
            OnAfterUpdate += PlanoContasCosifPeriodo_OnAfterAdd;
            OnAfterRemove += PlanoContasCosifPeriodo_OnAfterRemove;
            OnAfterSelect += PlanoContasCosifPeriodo_OnAfterSelect;
            // This is the only handler wired before an operation, so the Cadoc4111 check sees the
            // period before anything is removed.
            OnBeforeRemove += PlanoContasCosifPeriodo_OnBeforeRemove;
        }

        private void PlanoContasCosifPeriodo_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Each row takes the period's Id as it stands after the write; a period with Id 12
            // stamps 12 on every row.
            PlanosContasCosif.ForEach(x => x.PlanoContasCosifPeriodoId = Id);
            SaveLines(PlanosContasCosif);
            // The state is reset only after SaveLines, so SaveLines still sees each row's state as
            // it was.
            PlanosContasCosif.ForEach(x => x.StateRecord = eState.Select);
        }

        private void PlanoContasCosifPeriodo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            PlanosContasCosif.ForEach(x => x.Remove());
        }

        private void PlanoContasCosifPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        private void PlanoContasCosifPeriodo_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ValidateConstraintRemove();
        }

        private void ValidateConstraintRemove()
        {
            // The new Cadoc4111 instance serves only as the query target and as the source of the
            // column and the table name.
            var cadocs4111 = DBGaldeZa.CreateObject<Cadoc4111>();
            var tableQuery = new TableQuery(cadocs4111);
            // Matches Cadoc4111 records whose PlanoCosif column equals this period's Id. For
            // example, period 12 cannot be removed while any Cadoc4111 record has PlanoCosif 12.
            tableQuery.Where.Add(new QueryParam(cadocs4111.Collumns[Cadoc4111.FieldsName.PlanoCosif], this.Id));
            // Only whether at least one record comes back matters. An empty result lets the method
            // return quietly.
            if (cadocs4111.FillCollection<Cadoc4111>(tableQuery).FirstOrDefault() != null)
            {
                // The message takes the table name from the Cadoc4111 instance, so it follows
                // Definition.TableName there.
                throw new Exception("O período não pode ser excluído, pois está relacionado com a tabela " + cadocs4111.TableName);
            }
        }

        /// <summary>
        /// Chains to this() so all four handlers and the table name are in place before CopyBy
        /// runs.
        /// </summary>
        public PlanoContasCosifPeriodo(PlanoContasCosifPeriodo planoContasCosifPeriodo) : this()
        {
            CopyBy(planoContasCosifPeriodo);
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

        public DateTime DataVigencia
        {
            get => _DataVigencia.GetDateTime();
            set => _DataVigencia.Value = value;
        }

        public Boolean ChkContaSintetica
        {
            get => _ChkContaSintetica.GetBoolean();
            set => _ChkContaSintetica.Value = value;
        }
        #endregion

        public void PreencherLinhas()
        {
            // Replaces the list with the rows GetAll returns for this Id against
            // PlanoContasCosifPeriodoId, dropping any unsaved rows held before.
            PlanosContasCosif = DBGaldeZa.GetAll<PlanoContasCosif>(Id, PlanoContasCosif.FieldsName.PlanoContasCosifPeriodoId).ToList();
        }

        public struct Definition
        {
            #region Definitions
            public static readonly string TableName = "PlanoContasCosifPeriodo";
            #endregion
        }

        public struct FieldsName
        {
            #region Fields
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataVigencia = "DataVigencia";
            public static readonly string ChkContaSintetica = "ChkContaSintetica";
            #endregion
        }
        public struct FieldsDescription
        {
            #region Description
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DataVigencia = "Data de Vigência";
            public static readonly string ChkContaSintetica = "CheckBox Conta Sintetica";
            #endregion
        }
    }
}
