/*
 * Maps one row of table PisCofinsF600 onto a TableAdapter. Each column is a private
 * TableAdapterField built from a name in FieldsName and a label in FieldsDescription, and each
 * public property reads or writes its field. The constructor attaches the same validation to the
 * base's before-add and before-update events, so inserts and updates are held to identical
 * required-field rules. That validation throws at the first rule that fails. Three integer columns
 * also have enum views that cast to and from the stored integer, and ObterColunas pairs ten column
 * names with their labels for callers that need a column list.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

#endregion

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF600 : TableAdapter
    {
        #region TableDefinition
    
        /// <summary>
        /// Holds the table name passed to the base constructor; every instance of this adapter
        /// targets that one table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF600";
        }

        /// <summary>
        /// Id is the only field built with the extended argument list. The rest pass either a
        /// DbType or, for the five columns exposed as string properties, a number in that position.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 200);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, 30);
        private TableAdapterField m_NaturezaRetencaoId = new TableAdapterField(FieldsName.NaturezaRetencaoId, FieldsDescription.NaturezaRetencaoId, DbType.Int32);
        private TableAdapterField m_DataRetencao = new TableAdapterField(FieldsName.DataRetencao, FieldsDescription.DataRetencao, DbType.DateTime);
        private TableAdapterField m_BaseCalculo = new TableAdapterField(FieldsName.BaseCalculo, FieldsDescription.BaseCalculo, DbType.Decimal);
        private TableAdapterField m_ValorTotalRetido = new TableAdapterField(FieldsName.ValorTotalRetido, FieldsDescription.ValorTotalRetido, DbType.Decimal);
        private TableAdapterField m_ReceitaId = new TableAdapterField(FieldsName.ReceitaId, FieldsDescription.ReceitaId, 8);
        private TableAdapterField m_NaturezaReceitaId = new TableAdapterField(FieldsName.NaturezaReceitaId, FieldsDescription.NaturezaReceitaId, DbType.Int32);
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 40);
        /// <summary>
        /// The withheld amounts from here down are plain decimals; validation checks only
        /// BaseCalculo and ValorTotalRetido, never PIS, COFINS, CSLL or IR individually.
        /// </summary>
        private TableAdapterField m_ValorPisRetido = new TableAdapterField(FieldsName.ValorPisRetido, FieldsDescription.ValorPisRetido, DbType.Decimal);
        private TableAdapterField m_ValorCofinsRetido = new TableAdapterField(FieldsName.ValorCofinsRetido, FieldsDescription.ValorCofinsRetido, DbType.Decimal);
        private TableAdapterField m_ValorCsllRetido = new TableAdapterField(FieldsName.ValorCsllRetido, FieldsDescription.ValorCsllRetido, DbType.Decimal);
        private TableAdapterField m_ValorIrRetido = new TableAdapterField(FieldsName.ValorIrRetido, FieldsDescription.ValorIrRetido, DbType.Decimal);
        private TableAdapterField m_CondicaoPjDeclaranteId = new TableAdapterField(FieldsName.CondicaoPjDeclaranteId, FieldsDescription.CondicaoPjDeclaranteId, DbType.Int32);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        /// <summary>
        /// The event subscriptions live here, so every instance validates before add and update,
        /// including copies, because the copy constructor chains to this one through this().
        /// </summary>
        public PisCofinsF600() : base(Definition.TableName, false)
        {
            OnBeforeAdd += PisCofinsF600_OnBeforeAdd;
            OnBeforeUpdate += PisCofinsF600_OnBeforeUpdate;
        }

        /// <summary>
        /// Ignores the sender and event arguments; the checks read only the current property values
        /// of this instance.
        /// </summary>
        private void PisCofinsF600_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Runs the same checks as on add, so an update is held to exactly the rules an insert must
        /// meet.
        /// </summary>
        private void PisCofinsF600_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Checks fields in a fixed order and throws a plain Exception at the first failure, so
        /// only one message surfaces even when several fields are wrong. The messages are literal
        /// text, not read from FieldsDescription, so changing a label leaves them unchanged.
        /// Example: NaturezaRetencaoId 2, DataRetencao set, BaseCalculo 0 and ReceitaId empty
        /// reports only the Base de Cálculo message.
        /// </summary>
        private void ValidarCampos()
        {
            // Zero counts as missing here, as does any negative id.
            if (NaturezaRetencaoId <= 0)
            {
                throw new Exception("O campo [Natureza da Retenção] é obrigatório");
            }

            // DateTime.MinValue stands for an unset date; any other date, however early, passes.
            if (DataRetencao == DateTime.MinValue)
            {
                throw new Exception("O campo [Data da Retenção] é obrigatório");
            }

            // Negative bases are rejected along with zero, so a base of -10 fails here.
            if (BaseCalculo <= 0)
            {
                throw new Exception("O campo [Base de Cálculo] é obrigatório");
            }

            // Only exactly zero fails: a negative total such as -5 passes, unlike the base check
            // above.
            if (ValorTotalRetido == 0)
            {
                throw new Exception("O campo [Valor Total Retido] é obrigatório");
            }

            // Null and empty fail; a value made only of spaces passes.
            if (string.IsNullOrEmpty(ReceitaId))
            {
                throw new Exception("O campo [Código da Receita] é obrigatório");
            }

            // Unlike the withholding nature above, zero passes here; only negative ids fail.
            if (NaturezaReceitaId < 0)
            {
                throw new Exception("O campo [Natureza da Receita] é obrigatório");
            }

            // As with ReceitaId, only null or empty fails; no format or length check is applied to
            // the value.
            if (string.IsNullOrEmpty(Cnpj))
            {
                throw new Exception("O campo [Cnpj] é obrigatório");
            }

            // Zero passes; only negative ids are rejected.
            if (CondicaoPjDeclaranteId < 0)
            {
                throw new Exception("O campo [Condição da PJ Declarante] é obrigatório");
            }
        }

        /// <summary>
        /// Calls this() first so the validation handlers are attached before CopyBy fills the new
        /// instance from the given one.
        /// </summary>
        public PisCofinsF600(PisCofinsF600 pPisCofinsF600) : this()
        {
            CopyBy(pPisCofinsF600);
        }

        #endregion

        #region Alias FieldsName
        
        /// <summary>
        /// Column names handed to each TableAdapterField and used as keys in ObterColunas; each
        /// string matches the property that exposes that column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RazaoSocial = "RazaoSocial";
            public static readonly string CardName = "CardName";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            public static readonly string NaturezaRetencaoId = "NaturezaRetencaoId";
            public static readonly string DataRetencao = "DataRetencao";
            public static readonly string BaseCalculo = "BaseCalculo";
            public static readonly string ValorTotalRetido = "ValorTotalRetido";
            public static readonly string ReceitaId = "ReceitaId";
            public static readonly string NaturezaReceitaId = "NaturezaReceitaId";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string ValorPisRetido = "ValorPisRetido";
            public static readonly string ValorCofinsRetido = "ValorCofinsRetido";
            public static readonly string ValorCsllRetido = "ValorCsllRetido";
            public static readonly string ValorIrRetido = "ValorIrRetido";
            public static readonly string CondicaoPjDeclaranteId = "CondicaoPjDeclaranteId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }
        #endregion
       
        #region FieldsDescription
        
        /// <summary>
        /// Labels paired with the names above, given to each field as its description and used as
        /// the values in ObterColunas.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RazaoSocial = "Razão Social";
            public static readonly string CardName = "Parceiro de Negócios";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string Serial = "Serial";
            public static readonly string NaturezaRetencaoId = "Natureza da Retenção";
            public static readonly string DataRetencao = "Data da Retenção";
            public static readonly string BaseCalculo = "Base de Cálculo";
            public static readonly string ValorTotalRetido = "Valor Total Retido";
            public static readonly string ReceitaId = "Cod. Receita";
            public static readonly string NaturezaReceitaId = "Natureza da Receita";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string ValorPisRetido = "Valor Pis Retido";
            public static readonly string ValorCofinsRetido = "Valor Cofins Retido";
            public static readonly string ValorCsllRetido = "Valor CSLL Retido";
            public static readonly string ValorIrRetido = "Valor IR Retido";
            public static readonly string CondicaoPjDeclaranteId = "Condição da PJ Declarante";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
        }
        #endregion

        #region public int Id
        
        /// <summary>
        /// Nothing in this class assigns Id, and validation never looks at it.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        #endregion

        #region public int EntidadeId
        
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        #endregion

        #region public string RazaoSocial
        
        public string RazaoSocial
        {
            get { return m_RazaoSocial.GetString(); }
            set { m_RazaoSocial.Value = value; }
        }
        #endregion

        #region public string CardName
        
        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }
        #endregion

        #region public int ObjType
        
        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }
        #endregion

        #region public int DocEntry
        
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }
        #endregion

        #region public string Serial
        
        public string Serial
        {
            get { return m_Serial.GetString(); }
            set { m_Serial.Value = value; }
        }
        #endregion

        #region public int NaturezaRetencaoId
        
        public int NaturezaRetencaoId
        {
            get { return m_NaturezaRetencaoId.GetInt32(); }
            set { m_NaturezaRetencaoId.Value = value; }
        }

        /// <summary>
        /// Casts the stored integer directly, so an id with no matching enum member comes back as
        /// an unnamed enum value rather than an error. The setter writes through
        /// NaturezaRetencaoId, so both properties always share one field.
        /// </summary>
        public NaturezaRetencaoF600Enum NaturezaRetencaoEnum
        {
            get { return (NaturezaRetencaoF600Enum) NaturezaRetencaoId; }
            set { NaturezaRetencaoId = value.To<int>(); }
        }
        #endregion

        #region public DateTime DataRetencao
        
        /// <summary>
        /// Validation treats DateTime.MinValue returned from this getter as "no date".
        /// </summary>
        public DateTime DataRetencao
        {
            get { return m_DataRetencao.GetDateTime(); }
            set { m_DataRetencao.Value = value; }
        }
        #endregion

        #region public decimal BaseCalculo
        
        public decimal BaseCalculo
        {
            get { return m_BaseCalculo.GetDecimal(); }
            set { m_BaseCalculo.Value = value; }
        }
        #endregion

        #region public decimal ValorTotalRetido
        
        public decimal ValorTotalRetido
        {
            get { return m_ValorTotalRetido.GetDecimal(); }
            set { m_ValorTotalRetido.Value = value; }
        }
        #endregion

        #region public string ReceitaId
        
        public string ReceitaId
        {
            get { return m_ReceitaId.GetString(); }
            set { m_ReceitaId.Value = value; }
        }
        #endregion

        #region public int NaturezaReceitaId
        
        public int NaturezaReceitaId
        {
            get { return m_NaturezaReceitaId.GetInt32(); }
            set { m_NaturezaReceitaId.Value = value; }
        }

        /// <summary>
        /// Same casting rule as NaturezaRetencaoEnum. Because validation lets zero through for this
        /// column, the enum can read as its zero value on a record that passed validation.
        /// </summary>
        public NaturezaReceitaEnum NaturezaReceitaEnum
        {
            get { return (NaturezaReceitaEnum) NaturezaReceitaId; }
            set { NaturezaReceitaId = value.To<int>(); }
        }
        #endregion

        #region public string Cnpj
        
        public string Cnpj
        {
            get { return m_Cnpj.GetString(); }
            set { m_Cnpj.Value = value; }
        }
        #endregion

        #region public decimal ValorPisRetido
        
        public decimal ValorPisRetido
        {
            get { return m_ValorPisRetido.GetDecimal(); }
            set { m_ValorPisRetido.Value = value; }
        }
        #endregion

        #region public decimal ValorCofinsRetido
        
        public decimal ValorCofinsRetido
        {
            get { return m_ValorCofinsRetido.GetDecimal(); }
            set { m_ValorCofinsRetido.Value = value; }
        }
        #endregion

        #region public decimal ValorCsllRetido
        
        public decimal ValorCsllRetido
        {
            get { return m_ValorCsllRetido.GetDecimal(); }
            set { m_ValorCsllRetido.Value = value; }
        }
        #endregion

        #region public decimal ValorIrRetido
        
        public decimal ValorIrRetido
        {
            get { return m_ValorIrRetido.GetDecimal(); }
            set { m_ValorIrRetido.Value = value; }
        }
        #endregion

        #region public int CondicaoPjDeclaranteId
        
        public int CondicaoPjDeclaranteId
        {
            get { return m_CondicaoPjDeclaranteId.GetInt32(); }
            set { m_CondicaoPjDeclaranteId.Value = value; }
        }

        /// <summary>
        /// Shares the casting behavior of the other enum views and writes through
        /// CondicaoPjDeclaranteId. Zero passes validation here too.
        /// </summary>
        public CondicaoPjDeclaranteEnum CondicaoPjDeclaranteEnum
        {
            get { return (CondicaoPjDeclaranteEnum) CondicaoPjDeclaranteId; }
            set { CondicaoPjDeclaranteId = value.To<int>(); }
        }
        #endregion

        #region public int PisCofinsSettingId
        
        /// <summary>
        /// Neither validated nor listed by ObterColunas.
        /// </summary>
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }
        #endregion

        #region public bool GeradoAutomatico
        
        /// <summary>
        /// Stored in a Boolean field; like PisCofinsSettingId it is neither validated nor listed by
        /// ObterColunas.
        /// </summary>
        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }
        #endregion

        /// <summary>
        /// Builds a new dictionary on every call, so a caller may change its copy without affecting
        /// others. It holds ten entries, keyed by field name with the label as value. Of the four
        /// withheld amounts only PIS and COFINS appear. The id, entity, partner, document, setting
        /// and automatic-flag columns are left out.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            return new Dictionary<string, string>
            {
                {FieldsName.NaturezaRetencaoId, FieldsDescription.NaturezaRetencaoId},
                {FieldsName.DataRetencao, FieldsDescription.DataRetencao},
                {FieldsName.BaseCalculo, FieldsDescription.BaseCalculo},
                {FieldsName.ValorTotalRetido, FieldsDescription.ValorTotalRetido},
                {FieldsName.ReceitaId, FieldsDescription.ReceitaId},
                {FieldsName.NaturezaReceitaId, FieldsDescription.NaturezaReceitaId},
                {FieldsName.Cnpj, FieldsDescription.Cnpj},
                {FieldsName.ValorPisRetido, FieldsDescription.ValorPisRetido},
                {FieldsName.ValorCofinsRetido, FieldsDescription.ValorCofinsRetido},
                {FieldsName.CondicaoPjDeclaranteId, FieldsDescription.CondicaoPjDeclaranteId},
            };
        }
    }
}
