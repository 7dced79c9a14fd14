/*
 * Represents one row of the DES-IF 0100 record, the chart-of-accounts entries, as a TableAdapter
 * whose columns are TableAdapterField objects. Each field is built from a name in FieldsName and a
 * label in FieldsDescription. Each typed property reads through GetInt32 or GetString and writes
 * by assigning Value, so the field objects hold all of the row's state. Rows link to a period
 * through DesIfPeriodoId, and the copy constructor builds an empty row before calling CopyBy.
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
    public class DesIfRegistro0100 : TableAdapter
    {
        #region Fields
        /// <summary>
        /// Id is the only field given the extra integer and two true arguments after its DbType;
        /// the other fields pass just a DbType or a single number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DesIfPeriodoId = new TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, DbType.Int32);
        /// <summary>
        /// Text columns pass only a number after the label, with no DbType. Conta gets 50 here,
        /// while the account references below get 30 and the two names get 600.
        /// </summary>
        private TableAdapterField m_Conta = new TableAdapterField(FieldsName.Conta, FieldsDescription.Conta, 50);
        /// <summary>
        /// Des_Mista gets 2 here, the same number it gets in every other record class in this
        /// folder.
        /// </summary>
        private TableAdapterField m_Des_Mista = new TableAdapterField(FieldsName.Des_Mista, FieldsDescription.Des_Mista, 2);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 600);
        private TableAdapterField m_Desc_Conta = new TableAdapterField(FieldsName.Desc_Conta, FieldsDescription.Desc_Conta, 600);
        private TableAdapterField m_Conta_Supe = new TableAdapterField(FieldsName.Conta_Supe, FieldsDescription.Conta_Supe, 30);
        private TableAdapterField m_Conta_COSIF = new TableAdapterField(FieldsName.Conta_COSIF, FieldsDescription.Conta_COSIF, 30);
        private TableAdapterField m_Cod_Trib_DES_IF = new TableAdapterField(FieldsName.Cod_Trib_DES_IF, FieldsDescription.Cod_Trib_DES_IF, 30);
        #endregion Fields

        #region Lifecycle
        /// <summary>
        /// The false passed with the table name is the same in all four record classes. The body is
        /// empty because the field initializers have already created every column object by the
        /// time it runs.
        /// </summary>
        public DesIfRegistro0100() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Chains to the parameterless constructor so the base already has its table name when
        /// CopyBy runs with the source row.
        /// </summary>
        public DesIfRegistro0100(DesIfRegistro0100 movimento) : this()
        {
            CopyBy(movimento);
        }

        #endregion Lifecycle
        #region Properties

        public int Id
        {
            // GetInt32 reads the stored value back as an int. The setter puts the int into Value
            // as an object, and nothing here checks its range.
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DesIfPeriodoId
        {
            get { return m_DesIfPeriodoId.GetInt32(); }
            set { m_DesIfPeriodoId.Value = value; }
        }

        public string Conta
        {
            get { return m_Conta.GetString(); }
            set { m_Conta.Value = value; }
        }

        public string Des_Mista
        {
            get { return m_Des_Mista.GetString(); }
            set { m_Des_Mista.Value = value; }
        }

        public string Nome
        {
            get { return m_Nome.GetString(); }
            set { m_Nome.Value = value; }
        }

        public string Desc_Conta
        {
            get { return m_Desc_Conta.GetString(); }
            set { m_Desc_Conta.Value = value; }
        }

        public string Conta_Supe
        {
            get { return m_Conta_Supe.GetString(); }
            set { m_Conta_Supe.Value = value; }
        }

        public string Conta_COSIF
        {
            get { return m_Conta_COSIF.GetString(); }
            set { m_Conta_COSIF.Value = value; }
        }

        public string Cod_Trib_DES_IF
        {
            get { return m_Cod_Trib_DES_IF.GetString(); }
            set { m_Cod_Trib_DES_IF.Value = value; }
        }

        #endregion Properties

        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "DesIfRegistro0100";
        }

        /// <summary>
        /// These strings, not the property names, are the names the fields carry, so renaming a
        /// property leaves the column name unchanged.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Conta = "Conta";
            public static readonly string Des_Mista = "Des_Mista";
            public static readonly string Nome = "Nome";
            public static readonly string Desc_Conta = "Desc_Conta";
            public static readonly string Conta_Supe = "Conta_Supe";
            public static readonly string Conta_COSIF = "Conta_COSIF";
            public static readonly string Cod_Trib_DES_IF = "Cod_Trib_DES_IF";

        }

        /// <summary>
        /// Holds the Portuguese label for each column; editing a label does not change the column
        /// name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DesIfPeriodoId = "N° do Periodo";
            public static readonly string Conta = "Código Plano de Contas";
            public static readonly string Des_Mista = "Desdobramento de Conta Mista";
            public static readonly string Nome = "Nome da Conta";
            public static readonly string Desc_Conta = "Descrição da Identificação Contabilidada";
            public static readonly string Conta_Supe = "Codigo Conta Superior";
            public static readonly string Conta_COSIF = "Código da Conta no COSIF";
            public static readonly string Cod_Trib_DES_IF = "Código de Tributação DES-IF";

        }

        #endregion Structs
    }
}
