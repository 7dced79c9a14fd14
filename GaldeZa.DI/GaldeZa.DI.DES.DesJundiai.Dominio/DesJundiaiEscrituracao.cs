/*
 * Represents one DesJundiaiEscrituracao row, holding an entity id and a date range, and owns a
 * list of DesJundiaiLayoutInterface child rows. The constructor hooks the base TableAdapter's add,
 * update and remove events. After an add or update, the handler stamps each child with this row's
 * Id and saves the list through SaveLines; after a remove, each child in the list is removed.
 * Children are loaded only on request, through PreencherLinhas, which queries by EscrituracaoId.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.DES.DesJundiai.Dominio.LayoutInterface;

namespace GaldeZa.DI.DES.DesJundiai.Dominio
{
    public class DesJundiaiEscrituracao : TableAdapter
    {
        #region Private Fields

        private TableAdapterField _Id = new TableAdapterField(DesJundiaiEscrituracao.FieldsName.Id, DesJundiaiEscrituracao.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(DesJundiaiEscrituracao.FieldsName.EntidadeId, DesJundiaiEscrituracao.FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataInicial = new TableAdapterField(DesJundiaiEscrituracao.FieldsName.DataInicial, DesJundiaiEscrituracao.FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(DesJundiaiEscrituracao.FieldsName.DataFinal, DesJundiaiEscrituracao.FieldsDescription.DataFinal, DbType.DateTime);

        #endregion Private Fields
        /// <summary>
        /// The list starts empty and the constructor does not load it. Every handler and
        /// SetDataBaseMode call ForEach on it, so it must not be set to null.
        /// </summary>
        public List<DesJundiaiLayoutInterface> LayoutInterface = new List<DesJundiaiLayoutInterface>();

        public DesJundiaiEscrituracao() : base(Definition.TableName, false)
        {
            // Add and update share one handler, so both paths write the children the same way.
            this.OnAfterAdd += new TableAdapterEventHandler(this.DesJundiaiEscrituracao_Apuracao_OnAfterSave);
            this.OnAfterUpdate += new TableAdapterEventHandler(this.DesJundiaiEscrituracao_Apuracao_OnAfterSave);
			this.OnAfterRemove += DesJundiaiEscrituracao_Apuracao_OnAfterRemove;
		}

		/// <summary>
		/// This removes only the children currently held in LayoutInterface. Database rows never
		/// loaded with PreencherLinhas are left as they are.
		/// </summary>
		private void DesJundiaiEscrituracao_Apuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
		{
			this.LayoutInterface.ForEach(c =>
			{
				c.Remove();
			});
		}

		#region Callbacks

		/// <summary>
		/// The Id is copied to the children before SaveLines so each saved child carries this row's
		/// key. After saving, every child is set to NewRecord, the same state SetDataBaseMode gives
		/// them.
		/// </summary>
		private void DesJundiaiEscrituracao_Apuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            this.LayoutInterface.ForEach(c =>
            {
                c.EscrituracaoId = this.Id;
            });

            this.SaveLines(this.LayoutInterface);
            this.LayoutInterface.ForEach(c =>
            {
                c.StateRecord = eState.NewRecord;
            });
        }
        #endregion

        #region Public Properties

        public int Id
        {
            get
            {
                return _Id.GetInt32();
            }
            set
            {
                _Id.Value = value;
            }
        }

        public int EntidadeId
        {
            get
            {
                return _EntidadeId.GetInt32();
            }
            set
            {
                _EntidadeId.Value = value;
            }
        }

        public DateTime DataInicial
        {
            get
            {
                return _DataInicial.GetDateTime();
            }
            set
            {
                _DataInicial.Value = value;
            }
        }

        public DateTime DataFinal
        {
            get
            {
                return _DataFinal.GetDateTime();
            }
            set
            {
                _DataFinal.Value = value;
            }
        }

        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// Reads every DesJundiaiLayoutInterface whose EscrituracaoId equals this row's Id, so Id
        /// must be set first. With Id 7, it returns the children stored under 7.
        /// </summary>
        private List<DesJundiaiLayoutInterface> ObterLayoutInterface()
        {
            return DBTaxOne.GetAll<DesJundiaiLayoutInterface>(new KeyValuePair<string, object>(DesJundiaiLayoutInterface.FieldsName.EscrituracaoId, this.Id));
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// This replaces the list rather than merging into it, so children added in memory but not
        /// yet saved are dropped from this object.
        /// </summary>
        public void PreencherLinhas()
        {
            this.LayoutInterface = ObterLayoutInterface();
        }

        /// <summary>
        /// Sets the header and each child now in the list to NewRecord. Children not yet loaded are
        /// unaffected.
        /// </summary>
        public void SetDataBaseMode()
        {
            this.StateRecord = eState.NewRecord;
            this.LayoutInterface.ForEach(c =>
            {
                c.StateRecord = eState.NewRecord;
            });
        }
        #endregion Public Methods

        #region Public Structs

        /// <summary>
        /// Declared new to hide the base Definition, so the constructor's base call receives
        /// "DesJundiaiEscrituracao".
        /// </summary>
        public new struct Definition
        {
            #region Public Fields

            public static readonly string TableName = "DesJundiaiEscrituracao";

            #endregion Public Fields
        }

        /// <summary>
        /// FieldsName.Id is "Id" here but "ID" in DesJundiaiTomadorResidenteForaComNota, so column
        /// spelling cannot be assumed to match across tables.
        /// </summary>
        public struct FieldsName
        {
            #region Public Fields

            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            #endregion Public Fields
        }

        public struct FieldsDescription
        {
            #region Public Fields

            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "DataFinal";
            #endregion Public Fields
        }

        #endregion Public Structs
    }
}
