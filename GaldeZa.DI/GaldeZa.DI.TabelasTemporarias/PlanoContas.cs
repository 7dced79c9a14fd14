/*
 * Describes the PlanoContas temporary table, one row per account with its name, parent, group,
 * level, type, nature and opening balance, as typed TableAdapterField columns exposed through
 * pass-through properties. Through ICreateIndex, it also supplies SQL that builds a nonclustered
 * index on Computador and Usuario in the database and table named by the inherited DBName and
 * TableName. CodigoNatureza is the only derived value: it returns NatAccount when that holds a
 * real code, and otherwise maps GroupMask, and ActType for compensation accounts, onto a
 * two-character code.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Obberel.DI;


namespace GaldeZa.DI.TabelasTemporarias
{
    using GaldeZa.DI.Sped;

    public class PlanoContas : GaldeZaTabelaTemporaria, ICreateIndex
    {
        /// <summary>
        /// These constants are used only by SldAnterior. A precision of 21 with a scale of 6 allows
        /// 21 digits in total, 6 after the decimal point, leaving at most 15 before it.
        /// </summary>
        private const Int32 iDecimalPrecion = 21;
        private const Int32 iDecimalScale = 6;

        private readonly TableAdapterField m_Computador = new TableAdapterField(PlanoContas.FieldsName.Computador, StringMaxLength: 100);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(PlanoContas.FieldsName.Usuario, DbType: DbType.Int32);

        private readonly TableAdapterField m_DataCadastro = new TableAdapterField(PlanoContas.FieldsName.DataCadastro, DbType: DbType.DateTime);
        private readonly TableAdapterField m_Entidade = new TableAdapterField(PlanoContas.FieldsName.Entidade, DbType: DbType.Int32);
        private readonly TableAdapterField m_MatrizConsolidadora = new TableAdapterField(PlanoContas.FieldsName.MatrizConsolidadora, DbType: DbType.Int32);
        private readonly TableAdapterField m_Account = new TableAdapterField(PlanoContas.FieldsName.Account, StringMaxLength: 30);
        private readonly TableAdapterField m_AccountName = new TableAdapterField(PlanoContas.FieldsName.AccountName, StringMaxLength: 200);
        private readonly TableAdapterField m_FatherNum = new TableAdapterField(PlanoContas.FieldsName.FatherNum, StringMaxLength: 30);
        private readonly TableAdapterField m_GrpLine = new TableAdapterField(PlanoContas.FieldsName.GrpLine, DbType: DbType.Int32);
        private readonly TableAdapterField m_GroupMask = new TableAdapterField(PlanoContas.FieldsName.GroupMask, DbType: DbType.Int32);
        private readonly TableAdapterField m_PosTable = new TableAdapterField(PlanoContas.FieldsName.PosTable, StringMaxLength: 1);
        private readonly TableAdapterField m_Levels = new TableAdapterField(PlanoContas.FieldsName.Levels, DbType: DbType.Int32);
        private readonly TableAdapterField m_ActType = new TableAdapterField(PlanoContas.FieldsName.ActType, StringMaxLength: 1);
        /// <summary>
        /// Unlike the other fields, SldAnterior uses the positional constructor, passing the column
        /// name, null, DbType.Decimal and then the precision and scale constants.
        /// </summary>
        private readonly TableAdapterField m_SldAnterior = new TableAdapterField(PlanoContas.FieldsName.SldAnterior, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private readonly TableAdapterField m_NatAccount = new TableAdapterField(PlanoContas.FieldsName.NatAccount, StringMaxLength: 2);
        private readonly TableAdapterField m_NaturezaReceita = new TableAdapterField(PlanoContas.FieldsName.NaturezaReceita, StringMaxLength: 10);
        private readonly TableAdapterField m_ContaCOSIF = new TableAdapterField(PlanoContas.FieldsName.ContaCOSIF, StringMaxLength: 30);
        private readonly TableAdapterField m_CodigoContaFormatCode = new TableAdapterField(PlanoContas.FieldsName.CodigoContaFormatCode, StringMaxLength: 255);
        private readonly TableAdapterField m_CodigoContaAcctCode = new TableAdapterField(PlanoContas.FieldsName.CodigoContaAcctCode, StringMaxLength: 255);

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";


            public static readonly string DataCadastro = "DataCadastro";
            public static readonly string Entidade = "Entidade";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string Account = "Account";
            public static readonly string AccountName = "AccountName";
            public static readonly string FatherNum = "FatherNum";
            public static readonly string GrpLine = "GrpLine";
            public static readonly string GroupMask = "GroupMask";
            public static readonly string PosTable = "PosTable";
            public static readonly string Levels = "Levels";
            public static readonly string ActType = "ActType";
            public static readonly string SldAnterior = "SldAnterior";
            public static readonly string NatAccount = "NatAccount";
            public static readonly string NaturezaReceita = "NaturezaReceita";
            public static readonly string ContaCOSIF = "ContaCOSIF";
            public static readonly string CodigoContaFormatCode = "CodigoContaFormatCode";
            public static readonly string CodigoContaAcctCode = "CodigoContaAcctCode";
        }

        public PlanoContas() : base("PlanoContas")
        {
        }

        /// <summary>
        /// Returns a map from index name to the CREATE INDEX statement that builds it. Only
        /// IDX_COMP_USU is added.
        /// </summary>
        public Dictionary<String, String> GetQueryForCreateIndex()
        {
            var retorno = new Dictionary<String, String>();

            // The table is addressed as [DBName]..[TableName], the SQL Server form that omits the
            // schema, so the default schema of the connecting user applies. The index is keyed on
            // Computador, then Usuario, both ascending. With DROP_EXISTING = OFF, SQL Server
            // raises an error if an index with this name already exists on the table.
            retorno.Add("IDX_COMP_USU", $@"CREATE NONCLUSTERED INDEX [IDX_COMP_USU] ON [" + this.DBName + @"]..[" + this.TableName + @"]
                                (
	                                [Computador] ASC,
	                                [Usuario] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
                                ON [PRIMARY]");

            return retorno;
        }

        public String Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        /// <summary>
        /// Usuario is exposed as Int32, matching its DbType declaration.
        /// </summary>
        public Int32 Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        public Int32 Entidade
        {
            get { return this.m_Entidade.GetInt32(); }
            set { this.m_Entidade.Value = value; }
        }

        public DateTime DataCadastro
        {
            get { return this.m_DataCadastro.GetDateTime(); }
            set { this.m_DataCadastro.Value = value; }
        }

        public String AccountName
        {
            get { return this.m_AccountName.GetString(); }
            set { this.m_AccountName.Value = value; }
        }

        public String FatherNum
        {
            get { return this.m_FatherNum.GetString(); }
            set { this.m_FatherNum.Value = value; }
        }

        public String ActType
        {
            get { return this.m_ActType.GetString(); }
            set { this.m_ActType.Value = value; }
        }

        public String PosTable
        {
            get { return this.m_PosTable.GetString(); }
            set { this.m_PosTable.Value = value; }
        }

        public Int32 Levels
        {
            get { return this.m_Levels.GetInt32(); }
            set { this.m_Levels.Value = value; }
        }

        public Int32 GroupMask
        {
            get { return this.m_GroupMask.GetInt32(); }
            set { this.m_GroupMask.Value = value; }
        }

        public String NatAccount
        {
            get { return this.m_NatAccount.GetString(); }
            set { this.m_NatAccount.Value = value; }
        }

        public String Account
        {
            get { return this.m_Account.GetString(); }
            set { this.m_Account.Value = value; }
        }

        /// <summary>
        /// The balance is read through GetDecimal and stored with the 21,6 precision and scale
        /// declared above.
        /// </summary>
        public Decimal SldAnterior
        {
            get { return this.m_SldAnterior.GetDecimal(); }
            set { this.m_SldAnterior.Value = value; }
        }

        public Int32 GrpLine
        {
            get { return this.m_GrpLine.GetInt32(); }
            set { this.m_GrpLine.Value = value; }
        }

        public String ContaCosif
        {
            get { return this.m_ContaCOSIF.GetString(); }
            set { this.m_ContaCOSIF.Value = value; }
        }

        public String CodigoContaAcctCode
        {
            get { return m_CodigoContaAcctCode.GetString(); }
            set { m_CodigoContaAcctCode.Value = value; }
        }

        public String CodigoContaFormatCode
        {
            get { return m_CodigoContaFormatCode.GetString(); }
            set { m_CodigoContaFormatCode.Value = value; }
        }

        /// <summary>
        /// The checks run in a fixed order, and the first match returns. A non-empty NatAccount
        /// other than "0" wins over everything else; only after that is GroupMask compared against
        /// the Consts values.
        /// </summary>
        public String CodigoNatureza
        {
            get
            {
                // For example, NatAccount "03" returns "03" without looking at GroupMask, while
                // "0" or an empty value falls through to the GroupMask checks.
                if (!String.IsNullOrEmpty(NatAccount) && !NatAccount.Equals("0"))
                {
                    return NatAccount;
                }
                else if (GroupMask == Consts.PlanoContaAtivo)
                {
                    // Accounts in the PlanoContaAtivo group map to "01", and those in
                    // PlanoContaPassivo map to "02".
                    return "01";
                }
                else if (GroupMask == Consts.PlanoContaPassivo)
                {
                    return "02";
                }
                else if (GroupMask == Consts.PlanoContaReceita || GroupMask == Consts.PlanoContaDespesas || GroupMask == Consts.PlanoContaCusto)
                {
                    // Receita, Despesas and Custo groups all collapse to the same code, "04".
                    return "04";
                }
                else if (GroupMask == Consts.PlanoContaCompensacao)
                {
                    // Within the compensation group, an ActType of "N" yields "09", and any other
                    // ActType yields "05".
                    if (!ActType.Equals("N"))
                    {
                        return "05";
                    }
                    else
                    {
                        return "09";
                    }
                }
                else
                {
                    // Any GroupMask not matched above falls back to "09", the same code given to
                    // compensation accounts whose ActType is "N".
                    return "09";
                }
            }
        }
    }
}
