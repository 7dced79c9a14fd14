/*
 * Maps one header row of the "RegistroSiscoserv" table onto typed properties and keeps a list of
 * ItemRegistroSiscoserv lines in step with it. Each column is a private TableAdapterField built
 * from a name in FieldsName and a label in FieldsDescription. Every public property reads its
 * field through a typed getter and writes its Value. The constructor hooks the base class's
 * after-add, after-update and after-remove events, so each time the header is saved or removed the
 * lines go to SaveLines, either stamped with the header Id or marked removed. Items must therefore
 * be filled before the header operation runs, not after it.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SISCOSERV
{
    /// <summary>
    /// Derives from TableAdapter directly. Its Type property uses the same RegTypeEnum that keys
    /// the RegTypeSiscoserv lookup.
    /// </summary>
    public class RegistroSiscoserv : TableAdapter
    {
        #region 

        /// <summary>
        /// Holds the table name handed to the base constructor below.
        /// </summary>
        public struct Definition
        {
            public readonly static string TableName = "RegistroSiscoserv";
        }

        /// <summary>
        /// Column names as stored. Every m_ field below takes its column from here, so renaming a
        /// value here changes the column the matching property binds to. DocObjectType is the one
        /// member whose value differs from its own name: it maps to "ObjectType".
        /// </summary>
        public struct FieldsName
        {
            public readonly static string Id = "Id";
            public readonly static string Sel = "Sel";
            public readonly static string EntidadeId = "EntidadeId";
            public readonly static string ArchiveName = "ArchiveName";
            public readonly static string LoteId = "LoteId";
            public readonly static string Number = "Number";
            public readonly static string DateBegin = "DateBegin";
            public readonly static string DateEnd = "DateEnd";
            public readonly static string DocDate = "DocDate";
            public readonly static string ModoPrestacao = "ModoPrestacao";            
            public readonly static string CardCode = "CardCode";
            public readonly static string TypeId = "TypeId";
            public readonly static string DocEntry = "DocEntry";
            public readonly static string Serial = "Serial";
            public readonly static string CardName = "CardName";
            public readonly static string Address = "Address";
            public readonly static string CountryCode = "CountryCode";
            public readonly static string CodigoMoeda = "CodigoMoeda";
            public readonly static string DocTotal = "DocTotal";
            public readonly static string Comments = "Comments";
            public readonly static string CodigoNbs = "CodigoNbs";
            public readonly static string Moeda = "Moeda";
            public readonly static string DocRate = "DocRate";
            public readonly static string Nif = "Nif";
            public readonly static string TipoVinculacao = "TipoVinculacao";
            public readonly static string DocObjectType = "ObjectType";
        }

        /// <summary>
        /// Portuguese labels paired with FieldsName by member name. Each one is passed as the
        /// second argument of the matching TableAdapterField.
        /// </summary>
        public struct FieldsDescription
        {
            public readonly static string Id = "Nº";
            public readonly static string Sel = "Sel";
            public readonly static string EntidadeId = "Entidade";
            public readonly static string ArchiveName = "Nome do Arquivo";
            public readonly static string LoteId = "ID do Lote";
            public readonly static string Number = "Número do Registro";
            public readonly static string DateBegin = "Data Inicio do Serviço";
            public readonly static string DateEnd = "Data Fim do Serviço";
            public readonly static string DocDate = "Data Documento";
            public readonly static string ModoPrestacao = "Modo de Prestação";
            public readonly static string CardCode = "Código Parceiro de Negócios";
            public readonly static string TypeId = "Tipo de Registro";
            public readonly static string DocEntry = "Número da Nota";
            public readonly static string Serial = "Serial da Nota";
            public readonly static string CardName = "Parceiro de Negócios";
            public readonly static string Address = "Endereco";
            public readonly static string CountryCode = "Codigo do Pais";
            public readonly static string CodigoMoeda = "Codigo da Moeda";
            public readonly static string DocTotal = "Total do Documento";
            public readonly static string Comments = "Comentários";
            public readonly static string CodigoNbs = "Codigo NBS";
            public readonly static string Moeda = "Moeda";
            public readonly static string DocRate = "Taxa Cambio";
            public readonly static string Nif = "Nif";
            public readonly static string TipoVinculacao = "Tipo Vinculação";
            public readonly static string DocObjectType = "ObjectType";
        } 

        /// <summary>
        /// Only this field uses the longer overload, which takes a size, a zero and two true flags.
        /// Every other field passes either a DbType or a plain integer as its third argument.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(
            FieldsName.Id,
            FieldsDescription.Id,
            System.Data.DbType.Int32,
            11,
            0,
            true,
            true
            );

        private TableAdapterField m_Sel = new TableAdapterField(
            FieldsName.Sel,
            FieldsDescription.Sel,
            System.Data.DbType.Boolean
            );

        /// <summary>
        /// Backs the EntidadeId property even though the field is named m_Entidade. The column it
        /// binds to is "EntidadeId".
        /// </summary>
        private TableAdapterField m_Entidade = new TableAdapterField(
        FieldsName.EntidadeId,
        FieldsDescription.EntidadeId,
        System.Data.DbType.Int32
        );

        private TableAdapterField m_LoteId = new TableAdapterField(
            FieldsName.LoteId,
            FieldsDescription.LoteId,
            System.Data.DbType.Int32
            );

        private TableAdapterField m_Number = new TableAdapterField(
            FieldsName.Number,
            FieldsDescription.Number,
            System.Data.DbType.Int32
            );

        /// <summary>
        /// DateBegin, DateEnd and DocDate are all DateTime columns, read back through GetDateTime.
        /// </summary>
        private TableAdapterField m_DateBegin = new TableAdapterField(
            FieldsName.DateBegin,
            FieldsDescription.DateBegin,
            System.Data.DbType.DateTime
            );

        private TableAdapterField m_DateEnd = new TableAdapterField(
            FieldsName.DateEnd,
            FieldsDescription.DateEnd,
            System.Data.DbType.DateTime
            );

        private TableAdapterField m_DocDate = new TableAdapterField(
            FieldsName.DocDate,
            FieldsDescription.DocDate,
            System.Data.DbType.DateTime
            );

        private TableAdapterField m_ModoPrestacao = new TableAdapterField(
            FieldsName.ModoPrestacao,
            FieldsDescription.ModoPrestacao,
            System.Data.DbType.Int32
            );

        /// <summary>
        /// String columns pass an integer instead of a DbType as the third argument. CardName,
        /// ArchiveName, Serial, Address, Comments, CodigoNbs, Moeda and Nif use the same form, and
        /// all of them are exposed as string properties.
        /// </summary>
        private TableAdapterField m_CardCode = new TableAdapterField(
            FieldsName.CardCode,
            FieldsDescription.CardCode,
            30
            );

        private TableAdapterField m_CardName = new TableAdapterField(
            FieldsName.CardName,
            FieldsDescription.CardName,
            100
            );

        private TableAdapterField m_TypeId = new TableAdapterField(
            FieldsName.TypeId,
            FieldsDescription.TypeId,
            System.Data.DbType.Int32
            );

        private TableAdapterField m_ArchiveName = new TableAdapterField(
            FieldsName.ArchiveName,
            FieldsDescription.ArchiveName,
            100
            );

        private TableAdapterField m_DocEntry = new TableAdapterField(
            FieldsName.DocEntry,
            FieldsDescription.DocEntry,
            System.Data.DbType.Int32
            );

        private TableAdapterField m_Serial = new TableAdapterField(
            FieldsName.Serial,
            FieldsDescription.Serial,
            20
            );

        private TableAdapterField m_Address = new TableAdapterField(
            FieldsName.Address,
            FieldsDescription.Address,
            1000
            );

        private TableAdapterField m_CountryCode = new TableAdapterField(
            FieldsName.CountryCode,
            FieldsDescription.CountryCode,
            System.Data.DbType.Int32
            );

        /// <summary>
        /// An Int32 column, separate from the string Moeda column further down. The two are read
        /// and written independently, and nothing here keeps them consistent.
        /// </summary>
        private TableAdapterField m_CodigoMoeda = new TableAdapterField(
            FieldsName.CodigoMoeda,
            FieldsDescription.CodigoMoeda,
            System.Data.DbType.Int32
            );

        private TableAdapterField m_DocTotal = new TableAdapterField(
            FieldsName.DocTotal,
            FieldsDescription.DocTotal,
            System.Data.DbType.Decimal
            );

        private TableAdapterField m_Comments = new TableAdapterField(
            FieldsName.Comments,
            FieldsDescription.Comments,
            300
            );

        private TableAdapterField m_CodigoNbs = new TableAdapterField(
            FieldsName.CodigoNbs,
            FieldsDescription.CodigoNbs,
            100
            );
        private TableAdapterField m_Moeda = new TableAdapterField(
            FieldsName.Moeda,
            FieldsDescription.Moeda,
            10
            );
        private TableAdapterField m_DocRate = new TableAdapterField(
            FieldsName.DocRate,
            FieldsDescription.DocRate,
            DbType.Decimal
            );
        private TableAdapterField m_Nif = new TableAdapterField(
            FieldsName.Nif,
            FieldsDescription.Nif,
            200
            );

        private TableAdapterField m_TipoVinculacao = new TableAdapterField(
            FieldsName.TipoVinculacao,
            FieldsDescription.TipoVinculacao,
            DbType.Int32
            );
        /// <summary>
        /// Binds to the column "ObjectType". Its int value is exposed both as DocObjectType and
        /// through the eDocumentObjectTypeEnum view.
        /// </summary>
        private TableAdapterField m_DocObjectType = new TableAdapterField(
            FieldsName.DocObjectType,
            FieldsDescription.DocObjectType,
            System.Data.DbType.Int32
            );
        #endregion

        public RegistroSiscoserv() : base(Definition.TableName, false)
        {
            // Removing the header triggers removal of its lines through the handler below.
            base.OnAfterRemove += new TableAdapterEventHandler(RegistroSiscoserv_OnAfterRemove);

            // Add and update both route to the same handler, so saving a new header and saving an
            // existing one rewrite the lines the same way.
            base.OnAfterAdd += new TableAdapterEventHandler(RegistroSiscoserv_OnAfterAdd);
            base.OnAfterUpdate += new TableAdapterEventHandler(RegistroSiscoserv_OnAfterAdd);
            // Starts as an empty list, which the handlers can process without effect. It has to
            // exist before any add, update or remove, because the handlers use it directly.
            this.Items = new List<ItemRegistroSiscoserv>();
        }

        /// <summary>
        /// Runs after the header row is added or updated, so this.Id is read only after the base
        /// save has finished. Each line gets that Id in IdRegistro before SaveLines receives the
        /// list. With an empty Items list the stamping does nothing and SaveLines receives an empty
        /// list.
        /// </summary>
        private void RegistroSiscoserv_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            this.Items.ForEach(c => c.IdRegistro = this.Id);
            SaveLines(this.Items);
        }

        /// <summary>
        /// Sets every line's state to eState.Removed and passes them through the same SaveLines
        /// call used for saving. This is how removing the header carries over to its lines.
        /// </summary>
        private void RegistroSiscoserv_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            this.Items.SetState(eState.Removed);
            SaveLines(this.Items);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the event handlers and the empty Items
        /// list exist before CopyBy runs with pReg.
        /// </summary>
        public RegistroSiscoserv(RegistroSiscoserv pReg) : this()
        {
            CopyBy(pReg);
        }

        
        /// <summary>
        /// After an add or update, this value is stamped onto every line as IdRegistro. Changing
        /// how Id gets its value therefore changes which header the saved lines point to.
        /// </summary>
        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public bool Sel
        {
            get
            {
                return m_Sel.GetBoolean();
            }
            set
            {
                m_Sel.Value = value;
            }
        }

        public int EntidadeId
        {
            get
            {
                return m_Entidade.GetInt32();
            }
            set
            {
                m_Entidade.Value = value;
            }
        }

        public string ArchiveName
        {
            get
            {
                return m_ArchiveName.GetString();
            }
            set
            {
                m_ArchiveName.Value = value;
            }
        }

        public int LoteId
        {
            get
            {
                return m_LoteId.GetInt32();
            }
            set
            {
                m_LoteId.Value = value;
            }
        }

        public int Number
        {
            get
            {
                return m_Number.GetInt32();
            }
            set
            {
                m_Number.Value = value;
            }
        }

        public DateTime DateBegin
        {
            get
            {
                return m_DateBegin.GetDateTime();
            }
            set
            {
                m_DateBegin.Value = value;
            }
        }

        public DateTime DateEnd
        {
            get
            {
                return m_DateEnd.GetDateTime();
            }
            set
            {
                m_DateEnd.Value = value;
            }
        }

        public DateTime DocDate
        {
            get
            {
                return m_DocDate.GetDateTime();
            }
            set
            {
                m_DocDate.Value = value;
            }
        }

        public string CardCode
        {
            get
            {
                return m_CardCode.GetString();
            }
            set
            {
                m_CardCode.Value = value;
            }
        }

        /// <summary>
        /// Stored as an int in the TypeId column. The cast back to RegTypeEnum does not check the
        /// value, so an int that matches no member comes back as an unnamed enum value rather than
        /// failing.
        /// </summary>
        public RegTypeEnum Type
        {
            get
            {
                return (RegTypeEnum) m_TypeId.GetInt32();
            }
            set
            {
                m_TypeId.Value = (int) value;
            }
        }

        public string CardName
        {
            get
            {
                return m_CardName.GetString();
            }
            set
            {
                m_CardName.Value = value;
            }
        }

        public int DocEntry
        {
            get
            {
                return m_DocEntry.GetInt32();
            }
            set
            {
                m_DocEntry.Value = value;
            }
        }

        public string Serial
        {
            get
            {
                return m_Serial.GetString();
            }
            set
            {
                m_Serial.Value = value;
            }
        }

        public string Address
        {
            get
            {
                return m_Address.GetString();
            }
            set
            {
                m_Address.Value = value;
            }
        }

        public int CodigoMoeda
        {
            get
            {
                return m_CodigoMoeda.GetInt32();
            }
            set
            {
                m_CodigoMoeda.Value = value;
            }
        }

        public string Moeda
        {
            get
            {
                return m_Moeda.GetString();
            }
            set
            {
                m_Moeda.Value = value;
            }
        }

        public string CodigoNbs
        {
            get
            {
                return m_CodigoNbs.GetString();
            }
            set
            {
                m_CodigoNbs.Value = value;
            }
        }

        /// <summary>
        /// Decimal column read through GetDecimal. DocRate below is stored the same way.
        /// </summary>
        public decimal DocTotal
        {
            get
            {
                return m_DocTotal.GetDecimal();
            }
            set
            {
                m_DocTotal.Value = value;
            }
        }

        public string Comments
        {
            get
            {
                return m_Comments.GetString();
            }
            set
            {
                m_Comments.Value = value;
            }
        }

        public int CountryCode
        {
            get
            {
                return m_CountryCode.GetInt32();
            }
            set
            {
                m_CountryCode.Value = value;
            }
        }
        public int ModoPrestacao
        {
            get
            {
                return m_ModoPrestacao.GetInt32();
            }
            set
            {
                m_ModoPrestacao.Value = value;
            }
        }
        public decimal DocRate
        {
            get
            {
                return m_DocRate.GetDecimal();
            }
            set
            {
                m_DocRate.Value = value;
            }
        }
        public string Nif
        {
            get
            {
                return m_Nif.GetString();
            }
            set
            {
                m_Nif.Value = value;
            }
        }
        public int TipoVinculacao
        {
            get
            {
                return m_TipoVinculacao.GetInt32();
            }
            set
            {
                m_TipoVinculacao.Value = value;
            }
        }
        /// <summary>
        /// A typed view over TipoVinculacao with no storage of its own. Reading casts the stored
        /// int. Writing converts through To&lt;int&gt;() and goes through the TipoVinculacao
        /// setter, so both properties always show the same value.
        /// </summary>
        public TipoVinculacaoEnum TipoVinculacaoEnum
        {
            get
            {
                return (TipoVinculacaoEnum)this.TipoVinculacao;
            }
            set
            {
                this.TipoVinculacao = value.To<int>();
            }
        }

        public int DocObjectType
        {
            get
            {
                return m_DocObjectType.GetInt32();
            }
            set
            {
                m_DocObjectType.Value = value;
            }
        }

        /// <summary>
        /// A typed view over DocObjectType with no field of its own. It reads by casting and writes
        /// through the int setter, so the value lands in the "ObjectType" column.
        /// </summary>
        public eDocumentObjectType eDocumentObjectTypeEnum
        {
            get
            {
                return (eDocumentObjectType)this.DocObjectType;
            }
            set
            {
                this.DocObjectType = value.To<int>();
            }
        }

        /// <summary>
        /// Not a table column: the lines are saved only by the after-add, after-update and
        /// after-remove handlers. The setter allows the list to be replaced. The handlers call
        /// ForEach and SetState on it with no null check, though, so it must not be null when those
        /// events fire.
        /// </summary>
        public List<ItemRegistroSiscoserv> Items { get; set; }
    }
}
