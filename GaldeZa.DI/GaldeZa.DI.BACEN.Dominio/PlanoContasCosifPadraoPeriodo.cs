/*
 * Maps one row of the PlanoContasCosifPadraoPeriodo table and owns the PlanoContasCosifPadrao rows
 * that belong to it. This is the top of a three-level chain whose middle level owns
 * VinculoPlanoContas links. Add and update share one handler, which stamps each child with this
 * Id, saves the children through SaveLines and marks them Unchanged. Remove calls Remove on each
 * child in the list, and select reloads the children through PreencherLinhas.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.CADOC4111.Dominio;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class PlanoContasCosifPadraoPeriodo : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataVigencia = new TableAdapterField(FieldsName.DataVigencia, FieldsDescription.DataVigencia, DbType.DateTime);
        private TableAdapterField _ChkContaSintetica = new TableAdapterField(FieldsName.ChkContaSintetica, FieldsDescription.ChkContaSintetica, DbType.Boolean);

        /// <summary>
        /// Empty by default; the handlers save or remove only the children held in this list.
        /// </summary>
        public List<PlanoContasCosifPadrao> PlanosContasCosifPadrao { get; set; } = new List<PlanoContasCosifPadrao>();

        public PlanoContasCosifPadraoPeriodo() : base(Definition.TableName)
        {
            OnAfterAdd += PlanoContasCosifPeriodo_OnAfterAdd;
            // Update reuses the add handler, so both paths stamp, save and reset the children in
            // the same way.
            OnAfterUpdate += PlanoContasCosifPeriodo_OnAfterAdd;
            OnAfterRemove += PlanoContasCosifPeriodo_OnAfterRemove;
            OnAfterSelect += PlanoContasCosifPeriodo_OnAfterSelect;
        }

        private void PlanoContasCosifPeriodo_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Children receive the parent's Id before SaveLines, so rows created together with a
            // new period are saved under it.
            PlanosContasCosifPadrao.ForEach(x => x.PlanoContasCosifPeriodoId = Id);
            SaveLines(PlanosContasCosifPadrao);
            PlanosContasCosifPadrao.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        private void PlanoContasCosifPeriodo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Calls Remove only on children in this list; children never loaded into it are left
            // alone.
            PlanosContasCosifPadrao.ForEach(x => x.Remove());
        }

        private void PlanoContasCosifPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        /// <summary>
        /// Takes a PlanoContasCosifPeriodo, a type other than this class, and passes it to CopyBy
        /// after this() has attached the handlers.
        /// </summary>
        public PlanoContasCosifPadraoPeriodo(PlanoContasCosifPeriodo planoContasCosifPeriodo) : this()
        {
            CopyBy(planoContasCosifPeriodo);
        }

        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int EntidadeId { get => _EntidadeId.GetInt32(); set => _EntidadeId.Value = value; }
        public DateTime DataVigencia { get => _DataVigencia.GetDateTime(); set => _DataVigencia.Value = value; }
        public bool ChkContaSintetica { get => _ChkContaSintetica.GetBoolean(); set => _ChkContaSintetica.Value = value; }

        /// <summary>
        /// Loads every PlanoContasCosifPadrao whose PlanoContasCosifPeriodoId equals this Id and
        /// replaces the list, dropping any unsaved in-memory children.
        /// </summary>
        public void PreencherLinhas() =>
            PlanosContasCosifPadrao = DBGaldeZa.GetAll<PlanoContasCosifPadrao>(Id, PlanoContasCosifPadrao.FieldsName.PlanoContasCosifPeriodoId).ToList();

        public new struct Definition
        {
            public static readonly string TableName = "PlanoContasCosifPadraoPeriodo";
        }

        public new struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataVigencia = "DataVigencia";
            public static readonly string ChkContaSintetica = "ChkContaSintetica";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DataVigencia = "Data de Vigência";
            public static readonly string ChkContaSintetica = "CheckBox Conta Sintetica";
        }
    }
}
