/*
 * Maps one row of the DemonstrativoCosif table and keeps its list of ContaDemonstrativoCosif rows
 * in step through TableAdapter events. After an add or an update, each row gets this Id in
 * DemonstrativoId and the list is saved. After a remove, each row in the list is removed, and
 * after a select the list is reloaded from DBGaldeZa. Because removal works on the in-memory list,
 * what was loaded by a select or PreencherLinhas decides which rows a remove reaches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Communication;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class DemonstrativoCosif : TableAdapter
    {
        /// <summary>
        /// Add and update have separate handlers with identical bodies, so a change to one must be
        /// copied to the other to keep both paths alike.
        /// </summary>
        public DemonstrativoCosif() : base(Definition.TableName, false)
        {
            OnAfterAdd += new TableAdapterEventHandler(Demonstrativo_OnAfterAdd);
            OnAfterUpdate += new TableAdapterEventHandler(Demonstrativo_OnAfterUpdate);
            OnAfterRemove += new TableAdapterEventHandler(Demonstrativo_OnAfterRemove);
            OnAfterSelect += new TableAdapterEventHandler(Demonstrativo_OnAfterSelect);
        }

        /// <summary>
        /// Sets DemonstrativoId on each row before SaveLines so the saved rows carry this Id. Each
        /// row is then marked eState.Update after the save. An empty list saves nothing.
        /// </summary>
        private void Demonstrativo_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            ContasDemonstrativoCosif.ForEach(x =>
            {
                x.DemonstrativoId = Id;
            });
            this.SaveLines(ContasDemonstrativoCosif);
            ContasDemonstrativoCosif.ForEach(x =>
            {
                x.StateRecord = eState.Update;
            });
        }

        /// <summary>
        /// Repeats the add handler's steps, restamping DemonstrativoId so rows added to the list
        /// since the last save also carry this Id.
        /// </summary>
        private void Demonstrativo_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            ContasDemonstrativoCosif.ForEach(x =>
            {
                x.DemonstrativoId = Id;
            });
            this.SaveLines(ContasDemonstrativoCosif);
            ContasDemonstrativoCosif.ForEach(x =>
            {
                x.StateRecord = eState.Update;
            });
        }

        /// <summary>
        /// Calls Remove only on rows held in ContasDemonstrativoCosif; rows never loaded into it
        /// are not touched here.
        /// </summary>
        private void Demonstrativo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            ContasDemonstrativoCosif.ForEach(x =>
            {
                x.Remove();
            });
        }
        /// <summary>
        /// Reloads the rows after a select so the list matches the row just read.
        /// </summary>
        private void Demonstrativo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        public struct Definition
        {
            public static readonly string TableName = "DemonstrativoCosif";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataVigencia = "DataVigencia";
            public static readonly string PeriodoPlanoCosifId = "PeriodoPlanoCosifId";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DataVigencia = "Data de Vigência";
            public static readonly string PeriodoPlanoCosifId = "Nº Período Plano COSIF";
        }

        #region Campos
        /// <summary>
        /// Id is the only field built with the DbType, 11, 0, true, true overload.
        /// </summary>
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// DataVigencia is the only DateTime field and is read back with GetDateTime.
        /// </summary>
        TableAdapterField _DataVigencia = new TableAdapterField(FieldsName.DataVigencia, FieldsDescription.DataVigencia, DbType.DateTime);
        TableAdapterField _PeriodoPlanoCosifId = new TableAdapterField(FieldsName.PeriodoPlanoCosifId, FieldsDescription.PeriodoPlanoCosifId, DbType.Int32);
        #endregion

        #region Propriedades
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public DateTime DataVigencia
        {
            get { return _DataVigencia.GetDateTime(); }
            set { _DataVigencia.Value = value; }
        }

        public int PeriodoPlanoCosifId
        {
            get { return _PeriodoPlanoCosifId.GetInt32(); }
            set { _PeriodoPlanoCosifId.Value = value; }
        }
        #endregion

        /// <summary>
        /// Starts empty so the handlers' ForEach calls work before any load. Assigning null would
        /// make them throw NullReferenceException.
        /// </summary>
        public List<ContaDemonstrativoCosif> ContasDemonstrativoCosif { get; set; } = new List<ContaDemonstrativoCosif>();
        /// <summary>
        /// Replaces the list with rows from DBGaldeZa.GetAll, passing this Id and the
        /// DemonstrativoId column name. Any unsaved edits to the old list are discarded.
        /// </summary>
        public void PreencherLinhas()
        {
            ContasDemonstrativoCosif = DBGaldeZa.GetAll<ContaDemonstrativoCosif>(Id, ContaDemonstrativoCosif.FieldsName.DemonstrativoId).ToList();
        }
    }

}
