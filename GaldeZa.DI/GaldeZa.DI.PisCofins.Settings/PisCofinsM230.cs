/*
 * Maps one row of the PisCofinsM230 table onto typed properties. Each private TableAdapterField
 * holds a column's name, label, database type and value. Each public property reads its field
 * through a typed getter and writes through Value. The constructor hands the table name to the
 * base TableAdapter, and the FieldsName strings serve as column keys. TipoCreditoEnum is a second
 * view of CodigoTipoCredito rather than a column of its own. ObterColunasExcel pairs eight column
 * names with their labels.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Text;
using GaldeZa.Dominio.Impostos.Settings.Geral;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM230 : TableAdapter
    {
        #region [ Campos ]

        /// <summary>
        /// The only field flagged as primary key and auto-increment. Size 11 and default 0 are
        /// passed with it, while the other fields take the TableAdapterField constructor's defaults
        /// for these.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        /// <summary>
        /// Unlike the other fields, no DbType is passed here, so the column type is whatever the
        /// TableAdapterField constructor defaults to; only the size of 20 is set.
        /// </summary>
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, size: 20);
        private TableAdapterField m_ValorVenda = new TableAdapterField(FieldsName.ValorVenda, FieldsDescription.ValorVenda, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorNaoRecebido = new TableAdapterField(FieldsName.ValorNaoRecebido, FieldsDescription.ValorNaoRecebido, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribDiferida = new TableAdapterField(FieldsName.ValorContribDiferida, FieldsDescription.ValorContribDiferida, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorCreditoDiferido = new TableAdapterField(FieldsName.ValorCreditoDiferido, FieldsDescription.ValorCreditoDiferido, System.Data.DbType.Decimal);
        private TableAdapterField m_CodigoTipoCredito = new TableAdapterField(FieldsName.CodigoTipoCredito, FieldsDescription.CodigoTipoCredito, System.Data.DbType.Int32);
        /// <summary>
        /// Holds the Id of a PisCofinsM210 record as a plain int column; nothing in this class
        /// checks that such a record exists.
        /// </summary>
        private TableAdapterField m_PisCofinsM210Id = new TableAdapterField(FieldsName.PisCofinsM210Id, FieldsDescription.PisCofinsM210Id, System.Data.DbType.Int32);
        private TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsName.CodigoContribSocial, FieldsDescription.CodigoContribSocial, System.Data.DbType.Int32);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, System.Data.DbType.Boolean);

        #endregion [ Campos ]

        #region [ Struct - Definition ]

        /// <summary>
        /// The struct has no instance data; it only groups the static table name that the
        /// constructor passes to the base.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM230";
        }

        #endregion [ Struct - Definition ]

        #region [ Struct - FieldsName ]

        /// <summary>
        /// Column keys, each equal to its property name. They are registered with the fields and
        /// used as the dictionary keys in ObterColunasExcel, so renaming one changes both.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string ValorVenda = "ValorVenda";
            public static readonly string ValorNaoRecebido = "ValorNaoRecebido";
            public static readonly string ValorContribDiferida = "ValorContribDiferida";
            public static readonly string ValorCreditoDiferido = "ValorCreditoDiferido";
            public static readonly string CodigoTipoCredito = "CodigoTipoCredito";
            public static readonly string PisCofinsM210Id = "PisCofinsM210Id";
            public static readonly string CodigoContribSocial = "CodigoContribSocial";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        #endregion [ Struct - FieldsName ]

        #region [ Struct - FieldsDescription ]

        /// <summary>
        /// Labels paired with each column through the field constructors and ObterColunasExcel.
        /// PisCofinsM210Id reuses its column name as its label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string Cnpj = "CNPJ da pessoa jurídica de direito público";
            public static readonly string ValorVenda = "Valor Total das vendas no período";
            public static readonly string ValorNaoRecebido = "Valor Total não recebido no período";
            public static readonly string ValorContribDiferida = "Valor da Contribuição diferida no período";
            public static readonly string ValorCreditoDiferido = "Valor do Crédito diferido no período";
            public static readonly string CodigoTipoCredito = "Código de Tipo de Crédito diferido no período";
            public static readonly string PisCofinsM210Id = "PisCofinsM210Id";
            public static readonly string CodigoContribSocial = "Código Contrib. Social";
            public static readonly string GeradoAutomatico = "Gerado Automático";
        }

        #endregion [ Struct - FieldsDescription ]

        /// <summary>
        /// C# runs the field initializers above before this base call, so every TableAdapterField
        /// already exists when the base receives the table name.
        /// </summary>
        public PisCofinsM230() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Chains to this() first, so the record is tied to its table before CopyBy fills it from
        /// the given record.
        /// </summary>
        public PisCofinsM230(PisCofinsM230 pPisCofinsM230) : this()
        {
            this.CopyBy(pPisCofinsM230);
        }

        #region [ Properties ]

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }

        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { this.m_DocDate.Value = value; }
        }

        public int PisCofinsM210Id
        {
            get { return m_PisCofinsM210Id.GetInt32(); }
            set { this.m_PisCofinsM210Id.Value = value; }
        }

        public string Cnpj
        {
            get { return m_Cnpj.GetString(); }
            set { this.m_Cnpj.Value = value; }
        }

        public decimal ValorVenda
        {
            get { return m_ValorVenda.GetDecimal(); }
            set { this.m_ValorVenda.Value = value; }
        }

        public decimal ValorNaoRecebido
        {
            get { return m_ValorNaoRecebido.GetDecimal(); }
            set { this.m_ValorNaoRecebido.Value = value; }
        }

        public decimal ValorContribDiferida
        {
            get { return m_ValorContribDiferida.GetDecimal(); }
            set { this.m_ValorContribDiferida.Value = value; }
        }

        public decimal ValorCreditoDiferido
        {
            get { return m_ValorCreditoDiferido.GetDecimal(); }
            set { this.m_ValorCreditoDiferido.Value = value; }
        }

        public int CodigoTipoCredito
        {
            get { return m_CodigoTipoCredito.GetInt32(); }
            set { this.m_CodigoTipoCredito.Value = value; }
        }

        /// <summary>
        /// Not backed by a field. The getter casts the stored CodigoTipoCredito and the setter
        /// writes back through CodigoTipoCredito after To&lt;int&gt;(), so the two properties stay
        /// in step. The cast accepts any int, so a stored code with no matching enum member comes
        /// back as an unnamed enum value instead of failing.
        /// </summary>
        public TipoCreditoEnum TipoCreditoEnum
        {
            get
            {
                return (TipoCreditoEnum)CodigoTipoCredito;
            }
            set
            {
                this.CodigoTipoCredito = value.To<int>();
            }
        }

        public int CodigoContribSocial
        {
            get { return m_CodigoContribSocial.GetInt32(); }
            set { this.m_CodigoContribSocial.Value = value; }
        }
        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { this.m_GeradoAutomatico.Value = value; }
        }

        #endregion [ Properties ]

        /// <summary>
        /// Builds a new dictionary on every call, mapping column name to label for eight columns.
        /// Id, PisCofinsM210Id, CodigoContribSocial and GeradoAutomatico are left out. A new column
        /// needs its FieldsName and FieldsDescription pair added here, and a repeated key would
        /// make the collection initializer throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.EntidadeId, FieldsDescription.EntidadeId },
                { FieldsName.DocDate, FieldsDescription.DocDate },
                { FieldsName.CodigoTipoCredito, FieldsDescription.CodigoTipoCredito },
                { FieldsName.Cnpj, FieldsDescription.Cnpj },
                { FieldsName.ValorVenda, FieldsDescription.ValorVenda },
                { FieldsName.ValorNaoRecebido, FieldsDescription.ValorNaoRecebido },
                { FieldsName.ValorContribDiferida, FieldsDescription.ValorContribDiferida },
                { FieldsName.ValorCreditoDiferido, FieldsDescription.ValorCreditoDiferido },
            };
        }
    }
}
