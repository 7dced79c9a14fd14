/*
 * Maps one row of the PisCofinsF120 table to typed properties and exposes that row through
 * IApuracaoContribuicao as an F120 record. A private TableAdapterField holds each column, built
 * from the matching FieldsName and FieldsDescription entries. The public properties read and write
 * those fields, and several enum properties are second views over the same integer columns. The
 * constructor hooks both the add and the update events to ValidarCampos, so a row whose movement
 * date equals DateTime.MinValue is rejected with an exception. ObterColunas returns a map from
 * column names to captions for a subset of the columns.
 */
using System;
#pragma warning disable
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Enumeradores;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF120 : TableAdapter, IApuracaoContribuicao
    {

        #region Propertys

        /// <summary>
        /// Id is the only field built with arguments beyond its DbType, and it is one of the
        /// columns that ObterColunas leaves out.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_BensGrupoId = new TableAdapterField(FieldsName.BensGrupoId, FieldsDescription.BensGrupoId, DbType.Int32);
        private readonly TableAdapterField m_AquisicaoGrupoId = new TableAdapterField(FieldsName.AquisicaoGrupoId, FieldsDescription.AquisicaoGrupoId, DbType.Int32);
        private readonly TableAdapterField m_UtilizacaoId = new TableAdapterField(FieldsName.UtilizacaoId, FieldsDescription.UtilizacaoId, DbType.Int32);
        /// <summary>
        /// The text columns (CstPis, CstCofins, ContaContabil, CentroCusto, InformacaoComplementar
        /// and Cfop) pass a bare integer where the other columns pass a DbType.
        /// </summary>
        private readonly TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 2);
        private readonly TableAdapterField m_BaseCalculoPis = new TableAdapterField(FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis, DbType.Decimal);
        private readonly TableAdapterField m_AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal);
        private readonly TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        private readonly TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);
        private readonly TableAdapterField m_BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal);
        private readonly TableAdapterField m_AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal);
        private readonly TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        private readonly TableAdapterField m_TipoCreditoId = new TableAdapterField(FieldsName.TipoCreditoId, FieldsDescription.TipoCreditoId, DbType.Int32);
        private readonly TableAdapterField m_BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, DbType.Int32);
        private readonly TableAdapterField m_ValorEncargoDeprecAmort = new TableAdapterField(FieldsName.ValorEncargoDeprecAmort, FieldsDescription.ValorEncargoDeprecAmort, DbType.Decimal);
        private readonly TableAdapterField m_ParcelaEncargoDeprecAmort = new TableAdapterField(FieldsName.ParcelaEncargoDeprecAmort, FieldsDescription.ParcelaEncargoDeprecAmort, DbType.Decimal);
        /// <summary>
        /// This is the only column that ValidarCampos checks before an add or an update.
        /// </summary>
        private readonly TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, DbType.DateTime);
        private readonly TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        private readonly TableAdapterField m_CentroCusto = new TableAdapterField(FieldsName.CentroCusto, FieldsDescription.CentroCusto, 30);
        private readonly TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 250);
        private readonly TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 12);
        /// <summary>
        /// GeradoAutomatico, DataImportacao and PisCofinsSettingId are stored with the row but do
        /// not appear in the ObterColunas map.
        /// </summary>
        private readonly TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);
        private readonly TableAdapterField m_DataImportacao = new TableAdapterField(FieldsName.DataImportacao, FieldsDescription.DataImportacao, DbType.DateTime);
        private readonly TableAdapterField m_TipoCreditoF120Id = new TableAdapterField(FieldsName.TipoCreditoF120Id, FieldsDescription.TipoCreditoF120Id, DbType.Int32);

        /// <summary>
        /// Each property reads its column through the field's typed getter and writes the raw value
        /// back into the same field, so the field is the only storage.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public int BensGrupoId { get { return m_BensGrupoId.GetInt32(); } set { m_BensGrupoId.Value = value; } }
        /// <summary>
        /// BensGrupoEnum and BensGrupoId share m_BensGrupoId, so writing either one changes the
        /// other. The getter casts whatever integer is stored, so a number with no matching enum
        /// member comes back as that number, not as an error.
        /// </summary>
        public BensGruposEnum BensGrupoEnum { get { return (BensGruposEnum)(m_BensGrupoId.GetInt32()); } set { m_BensGrupoId.Value = (int)value; } }
        public int AquisicaoGrupoId { get { return m_AquisicaoGrupoId.GetInt32(); } set { m_AquisicaoGrupoId.Value = value; } }
        /// <summary>
        /// This property works like BensGrupoEnum: it is a second view over m_AquisicaoGrupoId, and
        /// its cast is unchecked.
        /// </summary>
        public AquisicoesGrupoEnum AquisicoesGrupoEnum { get { return (AquisicoesGrupoEnum)(m_AquisicaoGrupoId.GetInt32()); } set { m_AquisicaoGrupoId.Value = (int)value; } }
        public int UtilizacaoId { get { return m_UtilizacaoId.GetInt32(); } set { m_UtilizacaoId.Value = value; } }
        /// <summary>
        /// This enum view and UtilizacaoId share m_UtilizacaoId. The interface member Utilizacao
        /// returns the integer, not this enum.
        /// </summary>
        public UtilizacaoAtivoEnum UtilizacaoEnum { get { return (UtilizacaoAtivoEnum)(m_UtilizacaoId.GetInt32()); } set { m_UtilizacaoId.Value = (int)value; } }
        /// <summary>
        /// CstPis can only be reached through the class itself, because the interface's single Cst
        /// member is filled from CstCofins.
        /// </summary>
        public string CstPis { get { return m_CstPis.GetString(); } set { m_CstPis.Value = value; } }
        /// <summary>
        /// The base, the rate and the amount of each tax are three separate columns. Nothing in
        /// this class computes ValorPis from BaseCalculoPis and AliquotaPis, so the three agree
        /// only if the caller sets them consistently.
        /// </summary>
        public decimal BaseCalculoPis { get { return m_BaseCalculoPis.GetDecimal(); } set { m_BaseCalculoPis.Value = value; } }
        public decimal AliquotaPis { get { return m_AliquotaPis.GetDecimal(); } set { m_AliquotaPis.Value = value; } }
        public decimal ValorPis { get { return m_ValorPis.GetDecimal(); } set { m_ValorPis.Value = value; } }
        public string CstCofins { get { return m_CstCofins.GetString(); } set { m_CstCofins.Value = value; } }
        public decimal BaseCalculoCofins { get { return m_BaseCalculoCofins.GetDecimal(); } set { m_BaseCalculoCofins.Value = value; } }
        public decimal AliquotaCofins { get { return m_AliquotaCofins.GetDecimal(); } set { m_AliquotaCofins.Value = value; } }
        public decimal ValorCofins { get { return m_ValorCofins.GetDecimal(); } set { m_ValorCofins.Value = value; } }
        public int TipoCreditoId { get { return m_TipoCreditoId.GetInt32(); } set { m_TipoCreditoId.Value = value; } }
        /// <summary>
        /// Unlike the views above, this view goes through the TipoCreditoId property rather than
        /// the field, and it converts with To&lt;int&gt;() on set. The getter is still an unchecked
        /// cast.
        /// </summary>
        public TipoCreditoEnum TipoCreditoEnum { get { return (TipoCreditoEnum)TipoCreditoId; } set { TipoCreditoId = value.To<int>(); } }
        public int BaseCalculoCreditoId { get { return m_BaseCalculoCreditoId.GetInt32(); } set { m_BaseCalculoCreditoId.Value = value; } }
        public BaseCalculoCreditoEnum BaseCalculoCreditoEnum { get { return (BaseCalculoCreditoEnum)BaseCalculoCreditoId; } set { BaseCalculoCreditoId = value.To<int>(); } }
        public string ContaContabil { get { return m_ContaContabil.GetString(); } set { m_ContaContabil.Value = value; } }
        /// <summary>
        /// The depreciation/amortisation charge and its instalment are stored as given; no relation
        /// between the two is enforced here.
        /// </summary>
        public decimal ValorEncargoDeprecAmort { get { return m_ValorEncargoDeprecAmort.GetDecimal(); } set { m_ValorEncargoDeprecAmort.Value = value; } }
        public decimal ParcelaEncargoDeprecAmort { get { return m_ParcelaEncargoDeprecAmort.GetDecimal(); } set { m_ParcelaEncargoDeprecAmort.Value = value; } }
        /// <summary>
        /// ValidarCampos compares this getter's result with DateTime.MinValue.
        /// </summary>
        public DateTime DataMovimento { get { return m_DataMovimento.GetDateTime(); } set { m_DataMovimento.Value = value; } }
        public string CentroCusto { get { return m_CentroCusto.GetString(); } set { m_CentroCusto.Value = value; } }
        public string InformacaoComplementar { get { return m_InformacaoComplementar.GetString(); } set { m_InformacaoComplementar.Value = value; } }
        public int PisCofinsSettingId { get { return m_PisCofinsSettingId.GetInt32(); } set { m_PisCofinsSettingId.Value = value; } }
        public string Cfop { get { return m_Cfop.GetString(); } set { m_Cfop.Value = value; } }
        public bool GeradoAutomatico { get { return m_GeradoAutomatico.GetBool(); } set { m_GeradoAutomatico.Value = value; } }
        public DateTime DataImportacao { get { return m_DataImportacao.GetDateTime(); } set { m_DataImportacao.Value = value; } }
        public int TipoCreditoF120Id { get { return m_TipoCreditoF120Id.GetInt32(); } set { m_TipoCreditoF120Id.Value = value; } }
        /// <summary>
        /// This view follows the same pattern as TipoCreditoEnum, over TipoCreditoF120Id.
        /// ObterColunas lists this credit-type column but not TipoCreditoId.
        /// </summary>
        public TipoCreditoF120Enum TipoCreditoF120Enum { get { return (TipoCreditoF120Enum)TipoCreditoF120Id; } set { TipoCreditoF120Id = value.To<int>(); } }

        /// <summary>
        /// These are explicit interface implementations, so they are visible only when the row is
        /// used as IApuracaoContribuicao. Each one forwards directly to a column or returns a
        /// constant.
        /// </summary>
        decimal IApuracaoContribuicao.AliqPis => AliquotaPis;

        decimal IApuracaoContribuicao.AliqCofins => AliquotaCofins;

        /// <summary>
        /// The interface's Cst is mapped to the COFINS CST. A row whose PIS and COFINS CSTs differ
        /// reports only the COFINS CST to interface callers.
        /// </summary>
        string IApuracaoContribuicao.Cst => CstCofins;

        /// <summary>
        /// This is a constant tag: every instance reports "F120", whatever its contents.
        /// </summary>
        string IApuracaoContribuicao.Registro => "F120";

        int IApuracaoContribuicao.BensGrupoId => BensGrupoId;

        int IApuracaoContribuicao.EntidadeId => EntidadeId;

        string IApuracaoContribuicao.Cfop => Cfop;

        int IApuracaoContribuicao.Utilizacao => UtilizacaoId;

        #endregion

        #region Structs

        /// <summary>
        /// Holds the table name that the constructor passes to the base class.
        /// </summary>
        public struct Definition
        {

            public static readonly string TableName = "PisCofinsF120";

        }

        /// <summary>
        /// These are the column names used both to build the private fields and as the keys of
        /// ObterColunas. Changing one renames the field and the dictionary key together. They are
        /// static readonly, not const.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataMovimento = "DataMovimento";
            public static readonly string TipoCreditoId = "TipoCreditoId";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly string BensGrupoId = "BensGrupoId";
            public static readonly string AquisicaoGrupoId = "AquisicaoGrupoId";
            public static readonly string UtilizacaoId = "UtilizacaoId";
            public static readonly string ValorEncargoDeprecAmort = "ValorEncargoDeprecAmort";
            public static readonly string ParcelaEncargoDeprecAmort = "ParcelaEncargoDeprecAmort";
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
            public static readonly string Cfop = "Cfop";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
            public static readonly string DataImportacao = "DataImportacao";
            public static readonly string TipoCreditoF120Id = "TipoCreditoF120Id";

        }

        /// <summary>
        /// These are the captions paired one to one with FieldsName. They serve as the field
        /// descriptions and as the values in the ObterColunas map.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataMovimento = "Data Mov.";
            public static readonly string TipoCreditoId = "Tipo de Crédito";
            public static readonly string BaseCalculoCreditoId = "Base de Cálculo de Crédito";
            public static readonly string BensGrupoId = "Bens/Grupo";
            public static readonly string AquisicaoGrupoId = "Aquisição";
            public static readonly string UtilizacaoId = "Utilização";
            public static readonly string ValorEncargoDeprecAmort = "Valor Encargo Depreciação/Amort.";
            public static readonly string ParcelaEncargoDeprecAmort = "Valor Parcela Encargo Depreciação/Amort.";
            public static readonly string CstPis = "CST do PIS";
            public static readonly string BaseCalculoPis = "Base de Cálculo do PIS";
            public static readonly string AliquotaPis = "Aliquota do PIS";
            public static readonly string ValorPis = "Valor do PIS";
            public static readonly string CstCofins = "CST do COFINS";
            public static readonly string BaseCalculoCofins = "Base de Cálculo do COFINS";
            public static readonly string AliquotaCofins = "Aliquota do COFINS";
            public static readonly string ValorCofins = "Valor do COFINS";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string CentroCusto = "Centro de Custo";
            public static readonly string InformacaoComplementar = "Info. Complementar";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string Cfop = "Cfop";
            public static readonly string GeradoAutomatico = "Gerado Automático";
            public static readonly string DataImportacao = "Data Importação";
            public static readonly string TipoCreditoF120Id = "Tipo de Crédito do F120";

        }

        #endregion

        /// <summary>
        /// Passes the table name and a false flag to the base class, then subscribes two handlers
        /// that both call ValidarCampos. Adds and updates therefore go through the same check.
        /// </summary>
        public PisCofinsF120() : base(Definition.TableName, false)
        {
            OnBeforeAdd += PisCofinsF120_OnBeforeAdd;
            OnBeforeUpdate += PisCofinsF120_OnBeforeUpdate;
        }

        private void PisCofinsF120_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();

        }

        private void PisCofinsF120_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Throws a plain Exception when DataMovimento equals DateTime.MinValue, which is also
        /// default(DateTime). For example, a row built with new PisCofinsF120() whose date was
        /// never assigned fails here if the getter reports MinValue, while any real date passes. No
        /// other column is checked.
        /// </summary>
        private void ValidarCampos()
        {
            if (DataMovimento == DateTime.MinValue) { throw new Exception("O campo [Data Movimento] é obrigatório"); }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the copy gets the same table name and
        /// the validation handlers before CopyBy receives the source row.
        /// </summary>
        public PisCofinsF120(PisCofinsF120 pPisCofinsF120) : this()
        {
            CopyBy(pPisCofinsF120);
        }

        /// <summary>
        /// Builds a map from column name to caption for 19 of the 26 columns. It leaves out Id,
        /// TipoCreditoId, BaseCalculoCreditoId, PisCofinsSettingId, Cfop, GeradoAutomatico and
        /// DataImportacao. The collection initializer calls Add for each entry, so a repeated key
        /// would throw ArgumentException on every call.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            var resultado = new Dictionary<string, string>()
            {
                { FieldsName.EntidadeId, FieldsDescription.EntidadeId},
                { FieldsName.DataMovimento, FieldsDescription.DataMovimento },
                { FieldsName.BensGrupoId, FieldsDescription.BensGrupoId },
                { FieldsName.AquisicaoGrupoId, FieldsDescription.AquisicaoGrupoId  },
                { FieldsName.UtilizacaoId, FieldsDescription.UtilizacaoId  },
                { FieldsName.ValorEncargoDeprecAmort, FieldsDescription.ValorEncargoDeprecAmort  },
                { FieldsName.ParcelaEncargoDeprecAmort, FieldsDescription.ParcelaEncargoDeprecAmort  },
                { FieldsName.CstPis, FieldsDescription.CstPis  },
                { FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis  },
                { FieldsName.AliquotaPis, FieldsDescription.AliquotaPis  },
                { FieldsName.ValorPis, FieldsDescription.ValorPis  },
                { FieldsName.CstCofins, FieldsDescription.CstCofins  },
                { FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins  },
                { FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins  },
                { FieldsName.ValorCofins, FieldsDescription.ValorCofins  },
                { FieldsName.ContaContabil, FieldsDescription.ContaContabil  },
                { FieldsName.CentroCusto, FieldsDescription.CentroCusto  },
                { FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar   },
                { FieldsName.TipoCreditoF120Id, FieldsDescription.TipoCreditoF120Id   },
            };
            // A new dictionary is built on each call, so a caller can change the result without
            // affecting later calls.
            return resultado;
        }


    }


}
