/*
 * Maps one row of the PisCofinsF130 table onto a TableAdapter subclass whose column values live in
 * TableAdapterField members rather than plain backing fields. Column names and captions come from
 * the nested FieldsName and FieldsDescription structs, which both the field declarations and
 * ObterColunas read, so a column's strings are defined once. Typed properties, plus enum views
 * over four of the id columns, read and write those field objects. The constructor hooks
 * ValidarCampos to the add and update events, so each add or update raised through the base class
 * checks the required columns first and throws on the first gap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF130 : TableAdapter
    {
        /// <summary>
        /// Each column is a TableAdapterField built from its FieldsName and FieldsDescription entry
        /// plus a DbType; Id alone passes four further arguments, so it is set up differently from
        /// every other column.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// EntidadeId is stored like the others, but ValidarCampos does not check it, so a zero
        /// entity passes the add and update checks.
        /// </summary>
        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);        
        TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, DbType.DateTime);
        TableAdapterField m_BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, DbType.Int32);
        TableAdapterField m_BensGrupoId = new TableAdapterField(FieldsName.BensGrupoId, FieldsDescription.BensGrupoId, DbType.Int32);
        TableAdapterField m_IndicadorOrigemBemId = new TableAdapterField(FieldsName.IndicadorOrigemBemId, FieldsDescription.IndicadorOrigemBemId, DbType.Int32);
        TableAdapterField m_IndicadorUtilizacaoId = new TableAdapterField(FieldsName.IndicadorUtilizacaoId, FieldsDescription.IndicadorUtilizacaoId, DbType.Int32);
        TableAdapterField m_DataAquisicao = new TableAdapterField(FieldsName.DataAquisicao, FieldsDescription.DataAquisicao, DbType.DateTime);
        /// <summary>
        /// ValorAquisicao and ValorBaseCalculoCredito must be nonzero on save;
        /// ParcValorAquisExcluir and the PIS and COFINS base, rate and value columns carry no
        /// check.
        /// </summary>
        TableAdapterField m_ValorAquisicao = new TableAdapterField(FieldsName.ValorAquisicao, FieldsDescription.ValorAquisicao, DbType.Decimal);
        TableAdapterField m_ValorBaseCalculoCredito = new TableAdapterField(FieldsName.ValorBaseCalculoCredito, FieldsDescription.ValorBaseCalculoCredito, DbType.Decimal);
        TableAdapterField m_ParcValorAquisExcluir = new TableAdapterField(FieldsName.ParcValorAquisExcluir, FieldsDescription.ParcValorAquisExcluir, DbType.Decimal);
        TableAdapterField m_IndicadorNumeroParcelasId = new TableAdapterField(FieldsName.IndicadorNumeroParcelasId, FieldsDescription.IndicadorNumeroParcelasId, DbType.Int32);
        /// <summary>
        /// CstPis, CstCofins, ContaContabil, CentroCusto and InformacaoComplementar use the
        /// overload that takes a number (2, 30 or 250) in place of a DbType, and are read back
        /// through GetString.
        /// </summary>
        TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 2);
        TableAdapterField m_BaseCalculoPis = new TableAdapterField(FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis, DbType.Decimal);
        TableAdapterField m_AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal);
        TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);
        TableAdapterField m_BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal);
        TableAdapterField m_AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal);
        TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        TableAdapterField m_CentroCusto = new TableAdapterField(FieldsName.CentroCusto, FieldsDescription.CentroCusto, 30);
        TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 250);
        TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        /// <summary>
        /// GeradoAutomatico is read with GetBool and is left out of ObterColunas, as are Id,
        /// EntidadeId and PisCofinsSettingId.
        /// </summary>
        TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        /// <summary>
        /// Holds the table name passed to the base constructor; it is static readonly rather than
        /// const, so it is read at run time, not copied into callers at compile time.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF130";
        }

        /// <summary>
        /// These strings key every column: the same values build the TableAdapterField objects and
        /// the ObterColunas dictionary, so changing one here changes both at once.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataMovimento = "DataMovimento";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly string BensGrupoId = "BensGrupoId";
            public static readonly string IndicadorOrigemBemId = "IndicadorOrigemBemId";
            public static readonly string IndicadorUtilizacaoId = "IndicadorUtilizacaoId";
            public static readonly string DataAquisicao = "DataAquisicao";
            public static readonly string ValorAquisicao = "ValorAquisicao";
            public static readonly string ParcValorAquisExcluir = "ParcValorAquisExcluir";
            public static readonly string ValorBaseCalculoCredito = "ValorBaseCalculoCredito";
            public static readonly string IndicadorNumeroParcelasId = "IndicadorNumeroParcelasId";
            public static readonly string CstPis = "CstPis";
            public static readonly string BaseCalculoPis = "BaseCalculoPis";
            public static readonly string AliquotaPis = "AliquotaPis";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string BaseCalculoCofins = "BaseCalculoCofins";
            public static readonly string AliquotaCofins = "AliquotaCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string CentroCusto = "CentroCusto";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Supplies the caption paired with each name; ObterColunas returns these as its dictionary
        /// values, and the field constructors receive them too.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataMovimento = "Data Mov.";
            public static readonly string BaseCalculoCreditoId = " Base de Cálculo do Crédito";
            public static readonly string BensGrupoId = "Identificação dos Bens/Grupo de Bens";
            public static readonly string IndicadorOrigemBemId = "Indicador da origem do bem incorporado";
            public static readonly string IndicadorUtilizacaoId = "Indicador da Utilização dos Bens Incorporados ";
            public static readonly string DataAquisicao = "Mês/Ano de Aquisição";
            public static readonly string ValorAquisicao = "Valor de Aquisição";
            public static readonly string ParcValorAquisExcluir = "Parcela do Valor de Aquisição";
            public static readonly string ValorBaseCalculoCredito = "Valor da Base de Cálculo do Crédito";
            public static readonly string IndicadorNumeroParcelasId = "Indicador do Número de Parcelas";
            public static readonly string CstPis = "CST PIS ";
            public static readonly string BaseCalculoPis = "Base PIS";
            public static readonly string AliquotaPis = "Aliquota Pis";
            public static readonly string ValorPis = "Valor Pis";
            public static readonly string CstCofins = "CST COFINS ";
            public static readonly string BaseCalculoCofins = "Base Cofins";
            public static readonly string AliquotaCofins = "Aliquota Cofins";
            public static readonly string ValorCofins = "Valor Cofins";
            public static readonly string ContaContabil = "Conta Contabil";
            public static readonly string CentroCusto = "Centro Custo";
            public static readonly string InformacaoComplementar = "Informação Complementar";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string GeradoAutomatico = "Gerado Automático";
        }

        /// <summary>
        /// Registers both handlers right after the base class is given the table name, so an
        /// instance never reaches an add or update event without validation attached; the copy
        /// constructor relies on this by chaining here.
        /// </summary>
        public PisCofinsF130() : base(Definition.TableName, false) 
        {
            base.OnBeforeAdd += PisCofinsF130_OnBeforeAdd;
            base.OnBeforeUpdate += PisCofinsF130_OnBeforeUpdate;
        }

        #region "Regras de Negócio"
        /// <summary>
        /// Both handlers ignore their arguments and delegate to ValidarCampos, so adds and updates
        /// enforce exactly the same rules.
        /// </summary>
        private void PisCofinsF130_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        private void PisCofinsF130_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws a plain Exception with a
        /// Portuguese message, so only one missing field is reported per attempt; a record lacking
        /// both DataMovimento and CstPis reports only the date. EntidadeId, IndicadorOrigemBemId,
        /// DataAquisicao and IndicadorNumeroParcelasId are not checked here.
        /// </summary>
        private void ValidarCampos()
        {
            // The date counts as missing only when it equals DateTime.MinValue; any other date,
            // however early, passes.
            if (DataMovimento == DateTime.MinValue)
            {
                throw new Exception("O campo [Data Movimento] é obrigatório");
            }
            // The id columns must be positive: 0 and negative values both fail, so an enum member
            // with numeric value 0 set through BensGrupoEnum or UtilizacaoEnum also fails here.
            if (BaseCalculoCreditoId <= 0)
            {
                throw new Exception("O campo [Base de Cálculo de Crédito] é obrigatório");
            }
            if (BensGrupoId <= 0)
            {
                throw new Exception("O campo [Bens/Grupo] é obrigatório");
            }
            if (IndicadorUtilizacaoId <= 0)
            {
                throw new Exception("O campo [Utilização] é obrigatório");
            }
            // Only an exact zero fails; decimal equality ignores scale, so 0 and 0.00 are both
            // rejected while 0.01 passes.
            if (ValorAquisicao == 0)
            {
                throw new Exception("O campo [Valor Aquisição] é obrigatório");
            }
            if (ValorBaseCalculoCredito == 0)
            {
                throw new Exception("O campo [Valor Base Cálc. Créd.] é obrigatório");
            }
            // IsNullOrEmpty rejects null and "" but accepts whitespace, so a CST of " " passes
            // this check.
            if (string.IsNullOrEmpty(CstPis))
            {
                throw new Exception("O campo [CST do PIS] é obrigatório");
            }
            if (string.IsNullOrEmpty(CstCofins))
            {
                throw new Exception("O campo [CST do COFINS] é obrigatório");
            }
        }
        #endregion

        /// <summary>
        /// Chains to the parameterless constructor first so the table name and both validation
        /// handlers are in place before CopyBy fills the new instance from pPisCofinsF130.
        /// </summary>
        public PisCofinsF130(PisCofinsF130 pPisCofinsF130) : this()
        {
            CopyBy(pPisCofinsF130);
        }

        #region Propriedades

        /// <summary>
        /// Each property below reads through a typed getter (GetInt32, GetDateTime, GetDecimal,
        /// GetString or GetBool) and writes Value on its field, so the record's state lives in the
        /// TableAdapterField objects and ValidarCampos sees whatever they hold when the event
        /// fires.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int BaseCalculoCreditoId
        {
            get { return m_BaseCalculoCreditoId.GetInt32(); }
            set { m_BaseCalculoCreditoId.Value = value; }
        }

        public int BensGrupoId
        {
            get { return m_BensGrupoId.GetInt32(); }
            set { m_BensGrupoId.Value = value; }
        }

        /// <summary>
        /// A second view of m_BensGrupoId, not a separate column: setting it overwrites BensGrupoId
        /// and vice versa. The cast is unchecked, so BensGrupoId = 99 reads back as
        /// (BensGruposEnum)99 whether or not such a member is declared.
        /// </summary>
        public BensGruposEnum BensGrupoEnum
        {
            get { return (BensGruposEnum)m_BensGrupoId.GetInt32(); }
            set { m_BensGrupoId.Value = (int)value; }
        }

        public int IndicadorOrigemBemId
        {
            get { return m_IndicadorOrigemBemId.GetInt32(); }
            set { m_IndicadorOrigemBemId.Value = value; }
        }

        /// <summary>
        /// Views IndicadorOrigemBemId the same way; writing either property replaces the one stored
        /// integer.
        /// </summary>
        public AquisicoesGrupoEnum AquisicoesGrupoEnum
        {
            get { return (AquisicoesGrupoEnum)m_IndicadorOrigemBemId.GetInt32(); }
            set { m_IndicadorOrigemBemId.Value = (int)value; }
        }

        public int IndicadorUtilizacaoId
        {
            get { return m_IndicadorUtilizacaoId.GetInt32(); }
            set { m_IndicadorUtilizacaoId.Value = value; }
        }

        /// <summary>
        /// Shares m_IndicadorUtilizacaoId with IndicadorUtilizacaoId, and that integer must be
        /// above 0 for ValidarCampos to pass.
        /// </summary>
        public UtilizacaoAtivoEnum UtilizacaoEnum
        {
            get { return (UtilizacaoAtivoEnum)m_IndicadorUtilizacaoId.GetInt32(); }
            set { m_IndicadorUtilizacaoId.Value = (int)value; }
        }

        public DateTime DataAquisicao
        {
            get { return m_DataAquisicao.GetDateTime(); }
            set { m_DataAquisicao.Value = value; }
        }

        public DateTime DataMovimento
        {
            get { return m_DataMovimento.GetDateTime(); }
            set { m_DataMovimento.Value = value; }
        }

        public decimal ValorAquisicao
        {
            get { return m_ValorAquisicao.GetDecimal(); }
            set { m_ValorAquisicao.Value = value; }
        }

        public decimal ValorBaseCalculoCredito
        {
            get { return m_ValorBaseCalculoCredito.GetDecimal(); }
            set { m_ValorBaseCalculoCredito.Value = value; }
        }

        public decimal ParcValorAquisExcluir
        {
            get { return m_ParcValorAquisExcluir.GetDecimal(); }
            set { m_ParcValorAquisExcluir.Value = value; }
        }

        public int IndicadorNumeroParcelasId
        {
            get { return m_IndicadorNumeroParcelasId.GetInt32(); }
            set { m_IndicadorNumeroParcelasId.Value = value; }
        }

        /// <summary>
        /// Shares m_IndicadorNumeroParcelasId with IndicadorNumeroParcelasId; the integer behind it
        /// is not checked on add or update.
        /// </summary>
        public NumeroParcelasEnum NumeroParcelasEnum
        {
            get { return (NumeroParcelasEnum)m_IndicadorNumeroParcelasId.GetInt32(); }
            set { m_IndicadorNumeroParcelasId.Value = (int)value; }
        }

        /// <summary>
        /// Must be non-null and non-empty when an add or update fires; CstCofins below follows the
        /// same rule.
        /// </summary>
        public string CstPis
        {
            get { return m_CstPis.GetString(); }
            set { m_CstPis.Value = value; }
        }

        public decimal BaseCalculoPis
        {
            get { return m_BaseCalculoPis.GetDecimal(); }
            set { m_BaseCalculoPis.Value = value; }
        }

        public decimal AliquotaPis
        {
            get { return m_AliquotaPis.GetDecimal(); }
            set { m_AliquotaPis.Value = value; }
        }

        public decimal ValorPis
        {
            get { return m_ValorPis.GetDecimal(); }
            set { m_ValorPis.Value = value; }
        }

        public string CstCofins
        {
            get { return m_CstCofins.GetString(); }
            set { m_CstCofins.Value = value; }
        }

        public decimal BaseCalculoCofins
        {
            get { return m_BaseCalculoCofins.GetDecimal(); }
            set { m_BaseCalculoCofins.Value = value; }
        }

        public decimal AliquotaCofins
        {
            get { return m_AliquotaCofins.GetDecimal(); }
            set { m_AliquotaCofins.Value = value; }
        }

        public decimal ValorCofins
        {
            get { return m_ValorCofins.GetDecimal(); }
            set { m_ValorCofins.Value = value; }
        }

        public string ContaContabil
        {
            get { return m_ContaContabil.GetString(); }
            set { m_ContaContabil.Value = value; }
        }

        public string CentroCusto
        {
            get { return m_CentroCusto.GetString(); }
            set { m_CentroCusto.Value = value; }
        }

        public string InformacaoComplementar
        {
            get { return m_InformacaoComplementar.GetString(); }
            set { m_InformacaoComplementar.Value = value; }
        }

        /// <summary>
        /// Stored and copied like the other columns but neither validated nor listed by
        /// ObterColunas.
        /// </summary>
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }

        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }
        #endregion

        /// <summary>
        /// Builds a new dictionary on each call, so a caller may change its copy without affecting
        /// others; it holds 21 name and caption pairs, one for every column except Id, EntidadeId,
        /// PisCofinsSettingId and GeradoAutomatico. A new column appears here only if its pair is
        /// added, and a repeated key would make the collection initializer throw ArgumentException
        /// on each call.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            return new Dictionary<string, string> {
                { FieldsName.DataMovimento, FieldsDescription.DataMovimento },
                { FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId },
                { FieldsName.BensGrupoId, FieldsDescription.BensGrupoId },
                { FieldsName.IndicadorOrigemBemId, FieldsDescription.IndicadorOrigemBemId },
                { FieldsName.IndicadorUtilizacaoId, FieldsDescription.IndicadorUtilizacaoId },
                { FieldsName.DataAquisicao, FieldsDescription.DataAquisicao },
                { FieldsName.ValorAquisicao, FieldsDescription.ValorAquisicao },
                { FieldsName.ValorBaseCalculoCredito, FieldsDescription.ValorBaseCalculoCredito },
                { FieldsName.ParcValorAquisExcluir, FieldsDescription.ParcValorAquisExcluir },
                { FieldsName.IndicadorNumeroParcelasId, FieldsDescription.IndicadorNumeroParcelasId },
                { FieldsName.CstPis, FieldsDescription.CstPis },
                { FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis },
                { FieldsName.AliquotaPis, FieldsDescription.AliquotaPis },
                { FieldsName.ValorPis, FieldsDescription.ValorPis },
                { FieldsName.CstCofins, FieldsDescription.CstCofins },
                { FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins },
                { FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins },
                { FieldsName.ValorCofins, FieldsDescription.ValorCofins },
                { FieldsName.ContaContabil, FieldsDescription.ContaContabil },
                { FieldsName.CentroCusto, FieldsDescription.CentroCusto },
                { FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar }
            };
        }
    }
}
