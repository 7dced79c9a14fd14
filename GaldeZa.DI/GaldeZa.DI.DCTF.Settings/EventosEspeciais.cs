/*
 * Maps one row of the EventosEspeciais table onto typed properties. Each property reads or writes
 * a private TableAdapterField, and each field is created with its column name from FieldsName, its
 * label from FieldsDescription and a DbType. Situacao is stored once as an int and exposed a
 * second time as SituacaoEnum, so both views always read the same stored value. The constructor
 * hands the table name from Definition and a false flag to the base TableAdapter.
 */
using System;
using System.Data;
using Obberel.DI;
using GaldeZa.Dominio.Exceptions;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCTF.Settings
{
    public class EventosEspeciais : TableAdapter
    {
        #region Propriedades

        /// <summary>
        /// Id is the only field built with the longer TableAdapterField overload; its extra
        /// arguments are passed through unchanged.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_IdDebitoSetting = new TableAdapterField(FieldsName.IdDebitoSetting, FieldsDescription.IdDebitoSetting, DbType.Int32);
        private TableAdapterField m_DataEvento = new TableAdapterField(FieldsName.DataEvento, FieldsDescription.DataEvento, DbType.DateTime);
        private TableAdapterField m_Situacao = new TableAdapterField(FieldsName.Situacao, FieldsDescription.Situacao, DbType.Int32);

        /// <summary>
        /// Holds the table name given to the base constructor; changing it changes the table every
        /// instance is created for.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "EventosEspeciais";
        }

        /// <summary>
        /// The names each field is created with, so a value changed here changes the name its field
        /// carries.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IdDebitoSetting = "IdDebitoSetting";
            public static readonly string DataEvento = "DataEvento";
            public static readonly string Situacao = "Situacao";
        }

        /// <summary>
        /// Labels paired with each field, kept apart from the column names so display text can
        /// change without touching the names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "N°";
            public static readonly string IdDebitoSetting = "ID Debito Settings";
            public static readonly string DataEvento = "Data do Evento";
            public static readonly string Situacao = "Situação";
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int IdDebitoSetting
        {
            get { return m_IdDebitoSetting.GetInt32(); }
            set
            {
                m_IdDebitoSetting.Value = value;
            }
        }

        public DateTime DataEvento
        {
            get { return m_DataEvento.GetDateTime(); }
            set
            {
                m_DataEvento.Value = value;
            }
        }

        public int Situacao
        {
            get { return m_Situacao.GetInt32(); }
            set { m_Situacao.Value = value; }
        }

        /// <summary>
        /// Has no field of its own and wraps Situacao. The getter is a plain C# cast, so a stored
        /// number with no matching SituacaoEventoEspecialEnum member comes back as an unnamed enum
        /// value rather than throwing. The setter converts with To&lt;int&gt;() and stores through
        /// Situacao.
        /// </summary>
        public SituacaoEventoEspecialEnum SituacaoEnum
        {
            get => (SituacaoEventoEspecialEnum)Situacao;
            set => Situacao = value.To<int>();
        }
        

        #endregion Propriedades

        /// <summary>
        /// Passes the table name and false to TableAdapter; the field initializers above have
        /// already run by the time this body executes.
        /// </summary>
        public EventosEspeciais() : base(Definition.TableName, false)
        {
        }
    }
}
