/*
 * Maps one row of the DesJundiaiLayoutInterface table through the Obberel.DI TableAdapter base and
 * owns two child lists, one of foreign-provider rows and one of domestic-provider rows. Saving the
 * parent cascades to the children: after an add or update, the handler stamps each child with the
 * parent Id, saves both lists and marks them Unmodified. Removing the parent removes each child
 * held in memory. PreencherLinhas loads the children by LayoutId, and SetDataBaseMode marks
 * everything as matching the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.DES.DesJundiai.Dominio.TomadorLayoutInterface;

namespace GaldeZa.DI.DES.DesJundiai.Dominio.LayoutInterface
{
    using DI = Obberel.DI;

    public class DesJundiaiLayoutInterface : DI.TableAdapter
    {
        /// <summary>
        /// Starts empty so the save and remove handlers can iterate even before PreencherLinhas
        /// runs; PreencherLinhas replaces this instance rather than adding to it.
        /// </summary>
        public List<DesJundiaiTomadorResidenteForaComNota> TomadorResidenteForaComNota =
            new List<DesJundiaiTomadorResidenteForaComNota>();

        public List<DesJundiaiTomadorResidentePaisComNota> TomadorResidentePaisComNota =
            new List<DesJundiaiTomadorResidentePaisComNota>();

        DI.TableAdapterField _Id = new DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11,
            (object) 0, true, true);

        DI.TableAdapterField _EscrituracaoId = new DI.TableAdapterField(FieldsName.EscrituracaoId,
            FieldsDescription.EscrituracaoId, DbType.Int32);

        DI.TableAdapterField _EntidadeId = new DI.TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId,
            DbType.Int32);

        DI.TableAdapterField _TipoLayout =
            new DI.TableAdapterField(FieldsName.TipoLayout, FieldsDescription.TipoLayout, 1);

        DI.TableAdapterField _DataInicial = new DI.TableAdapterField(FieldsName.DataInicial,
            FieldsDescription.DataInicial, DbType.DateTime);

        DI.TableAdapterField _DataFinal = new DI.TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal,
            DbType.DateTime);

        public DesJundiaiLayoutInterface() : base(Definition.TableName, false)
        {
            // Add and update share one handler, so new and existing parents cascade to their
            // children the same way.
            OnAfterAdd += DesJundiaiLayoutInterface_OnAfterSave;
            OnAfterUpdate += DesJundiaiLayoutInterface_OnAfterSave;
            OnAfterRemove += DesJundiaiLayoutInterface_OnAfterRemove;
        }

        /// <summary>
        /// Acts only on children currently in the lists; stored rows must be loaded with
        /// PreencherLinhas first for them to be removed.
        /// </summary>
        void DesJundiaiLayoutInterface_OnAfterRemove(object sender, DI.TableAdapterEventArgs e)
        {
            TomadorResidenteForaComNota.ForEach(c => { c.Remove(); });
            TomadorResidentePaisComNota.ForEach(c => { c.Remove(); });
        }

        void DesJundiaiLayoutInterface_OnAfterSave(object sender, DI.TableAdapterEventArgs e)
        {
            // Runs after the add, when Id is known, so new children receive their parent's key.
            // Stamping happens before SaveLines so the stored rows carry it.
            TomadorResidenteForaComNota.ForEach(c => c.LayoutId = Id);
            TomadorResidentePaisComNota.ForEach(c => c.LayoutId = Id);
            SaveLines(TomadorResidenteForaComNota);
            SaveLines(TomadorResidentePaisComNota);
            // Flags the children Unmodified once they are written, so their state matches what was
            // just saved.
            TomadorResidenteForaComNota.ForEach(c => c.StateRecord = DI.eState.Unmodified);
            TomadorResidentePaisComNota.ForEach(c => c.StateRecord = DI.eState.Unmodified);
        }

        #region Propriedades

        /// <summary>
        /// The save handler reads this to set each child's LayoutId, and the loaders use it as
        /// their filter.
        /// </summary>
        public int Id
        {
            get => _Id.GetInt32();
            set => _Id.Value = value;
        }

        public int EscrituracaoId
        {
            get => _EscrituracaoId.GetInt32();
            set => _EscrituracaoId.Value = value;
        }

        public int EntidadeId
        {
            get => _EntidadeId.GetInt32();
            set => _EntidadeId.Value = value;
        }

        public string TipoLayout
        {
            get => _TipoLayout.GetString();
            set => _TipoLayout.Value = value;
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

        #endregion

        /// <summary>
        /// Fetches every stored row whose LayoutId equals this Id; with Id 7, it returns the rows
        /// tied to layout 7.
        /// </summary>
        private List<DesJundiaiTomadorResidenteForaComNota> ObterTomadorResidenteForaComNota()
        {
            return DBGaldeZa.GetAll<DesJundiaiTomadorResidenteForaComNota>(
                new KeyValuePair<string, object>(DesJundiaiTomadorResidenteForaComNota.FieldsName.LayoutId, Id));
        }

        private List<DesJundiaiTomadorResidentePaisComNota> ObterTomadorResidentePaisComNota()
        {
            return DBGaldeZa.GetAll<DesJundiaiTomadorResidentePaisComNota>(
                new KeyValuePair<string, object>(DesJundiaiTomadorResidentePaisComNota.FieldsName.LayoutId, Id));
        }

        /// <summary>
        /// Replaces both lists with stored rows, which discards children added in memory but not
        /// yet saved.
        /// </summary>
        public void PreencherLinhas()
        {
            TomadorResidenteForaComNota = ObterTomadorResidenteForaComNota();
            TomadorResidentePaisComNota = ObterTomadorResidentePaisComNota();
        }

        /// <summary>
        /// Marks the parent and its children Unmodified without writing anything, as after a load
        /// from the database.
        /// </summary>
        public void SetDataBaseMode()
        {
            StateRecord = DI.eState.Unmodified;
            TomadorResidenteForaComNota.ForEach(c => c.StateRecord = DI.eState.Unmodified);
            TomadorResidentePaisComNota.ForEach(c => c.StateRecord = DI.eState.Unmodified);
        }

        public struct Definition
        {
            public static readonly string TableName = "DesJundiaiLayoutInterface";
        }

        /// <summary>
        /// Holds the column names given to the TableAdapterField instances; FieldsDescription holds
        /// their display labels.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EscrituracaoId = "EscrituracaoID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoLayout = "TipoLayout";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EscrituracaoId = "EscrituracaoID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoLayout = "Tipo Layout";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "DataFinal";
        }
    }
}
