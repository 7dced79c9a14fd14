/*
 * Represents one row of the DES-IF 0300 record as a TableAdapter of TableAdapterField columns. A
 * row is a service or product with a short identifying code, a complementary description, its
 * analytic subtitle code and a mixed-account split. Field names and labels come from the
 * FieldsName and FieldsDescription structs. Each property reads through GetInt32 or GetString and
 * writes by setting Value, so the fields hold all of the row's state. DesIfPeriodoId ties the row
 * to a period, and the copy constructor creates an empty row before calling CopyBy.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;
using GaldeZa.DI.GA;
using GaldeZa.DI.TX2;
using GaldeZa.DI.TX2.B1;
using GaldeZa.DI.TX2.EF;
using GaldeZa.DI.TX2.Filters;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfRegistro0300 : TableAdapter
    {
        #region Fields
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DesIfPeriodoId = new TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, DbType.Int32);
        private TableAdapterField m_Idto_Serv = new TableAdapterField(FieldsName.Idto_Serv, FieldsDescription.Idto_Serv, 4);
        /// <summary>
        /// The complementary description gets 255, while the identifier and code columns get 4, 30
        /// and 2.
        /// </summary>
        private TableAdapterField m_Desc_Compl_Serv = new TableAdapterField(FieldsName.Desc_Compl_Serv, FieldsDescription.Desc_Compl_Serv, 255);
        private TableAdapterField m_Sub_Titu = new TableAdapterField(FieldsName.Sub_Titu, FieldsDescription.Sub_Titu, 30);
        private TableAdapterField m_Des_Mista = new TableAdapterField(FieldsName.Des_Mista, FieldsDescription.Des_Mista, 2);
      
        #endregion Fields

        #region Lifecycle
        /// <summary>
        /// Follows the same pattern as the other records: the table name from Definition and a
        /// false flag go to the base, and the field initializers have already created the columns.
        /// </summary>
        public DesIfRegistro0300() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Chaining to this() gives CopyBy a row already bound to the 0300 table name.
        /// </summary>
        public DesIfRegistro0300(DesIfRegistro0300 movimento) : this()
        {
            CopyBy(movimento);
        }

        #endregion Lifecycle
        #region Properties

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DesIfPeriodoId
        {
            get { return m_DesIfPeriodoId.GetInt32(); }
            set { m_DesIfPeriodoId.Value = value; }
        }

        public string Idto_Serv
        {
            get { return m_Idto_Serv.GetString(); }
            set { m_Idto_Serv.Value = value; }
        }

        public string Desc_Compl_Serv
        {
            get { return m_Desc_Compl_Serv.GetString(); }
            set { m_Desc_Compl_Serv.Value = value; }
        }

        public string Sub_Titu
        {
            get { return m_Sub_Titu.GetString(); }
            set { m_Sub_Titu.Value = value; }
        }

        public string Des_Mista
        {
            get { return m_Des_Mista.GetString(); }
            set { m_Des_Mista.Value = value; }
        }
        #endregion Properties

        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "DesIfRegistro0300";
        }

        /// <summary>
        /// Sub_Titu and Des_Mista use the same column-name strings as in the 0200 record.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Idto_Serv = "Idto_Serv";
            public static readonly string Desc_Compl_Serv = "Desc_Compl_Serv";
            public static readonly string Sub_Titu = "Sub_Titu";
            public static readonly string Des_Mista = "Des_Mista";  
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DesIfPeriodoId = "N° do Periodo";
            public static readonly string Idto_Serv = "Código Identidicador Serviço ou Produto";
            public static readonly string Desc_Compl_Serv = "Descrição Complementar do Serviço";
            public static readonly string Sub_Titu = "Código do subtítulo analítico";
            public static readonly string Des_Mista = "Desdobramento de Conta Mista";

        }

        #endregion Structs
    }
}
