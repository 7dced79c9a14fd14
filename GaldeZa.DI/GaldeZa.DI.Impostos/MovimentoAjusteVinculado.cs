/*
 * Maps one row of the MovimentoAjusteVinculado table onto typed properties. The constructor builds
 * one TableAdapterField per column from the matching FieldsName and FieldsDescription constants,
 * and each column property reads or writes its field. A new instance starts with IndOperacao,
 * OrigemProcesso and Operacao set from enum defaults. Before an add, the OnBeforeAdd handler
 * checks entity, tax and effective date, then strips the time from DataVigencia. GetByFilter
 * builds a TableQuery on the same fields and returns the matching rows as a list of this class.
 */
using FileHelpers;
using FileHelpers.Conversion;
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Mapping;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.Framework;
using Ninject;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.Apuracao;

namespace GaldeZa.DI.Impostos
{
    /// <summary>
    /// Holds one readonly TableAdapterField per column, so the set of columns is fixed once the
    /// constructor finishes and only their values change afterwards.
    /// </summary>
    public class MovimentoAjusteVinculado : TableAdapter
    {

        // Nested Types
        public struct Definition
        {
            // Fields
            public static readonly string TableName = "MovimentoAjusteVinculado";
        }

        /// <summary>
        /// Descriptive text for each column, passed as the second argument when the matching field
        /// is built; its members mirror FieldsName one for one, so adding a column means adding an
        /// entry to both structs and a field.
        /// </summary>
        public struct FieldsDescription
        {
            // Fields
            public static readonly string AliqBase = "Alíquota Base";
            public static readonly string Agrupa = "Agrupa ?";
            public static readonly string CatImposto = "Tipo do Imposto";
            public static readonly string CFOP = "CFOP";
            public static readonly string CodAjusteId = "Cód. de Ajuste";
            public static readonly string CodAjusteName = "Nome do Cód. de Ajuste";
            public static readonly string Complemento = "Complemento";
            public static readonly string DataVigencia = "Data de Vigência";
            public static readonly string DescricaoInfAdicional = "Descricao Complementar Adicional";
            public static readonly string DescricaoUtilizacao = "DescricaoUtilizacao";
            public static readonly string DescricaoProcesso = "Descricao do Processo";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Id = "Id";
            public static readonly string ImpostoId = "Cód. do Imposto";
            public static readonly string InformarNotaNaObservacao = "Informar nota na observação";
            public static readonly string CodigoObrigacao = "Código da Obrigação";
            public static readonly string CodigoReceita = "Código da Receita";
            public static readonly string DiasVencimento = "Dias para Vencimento";
            public static readonly string IndicadorApuracaoICMSid = "Indicardor Apuração ICMS";
            public static readonly string IndOperacao = "Indicador de Operacao";
            public static readonly string CodigoInfAdicional = "CodigoInfAdicional";
            public static readonly string NumeroDeclaracao = "Numero Declaracao";
            public static readonly string CodigoUtilizacao = "Utilização";
            public static readonly string GerarDocumentoArrecadacao = "Gerar Documento de Arrecadação";
            public static readonly string NumeroProcesso = "Numero do Processo";
            public static readonly string OrigemProcesso = "Origem do Processo";
            public static readonly string ValorFixoAjuste = "Valor Ajuste Fixo";
            public static readonly string DestacarItem = "Destacar Item";
            public static readonly string Operacao = "Indicador de Operaçao";
        }

        /// <summary>
        /// First argument of each TableAdapterField in the constructor; unlike FieldsDescription,
        /// every value here is the same as the name of its constant.
        /// </summary>
        public struct FieldsName
        {
            // Fields
            public static readonly string CFOP = "CFOP";
            public static readonly string AliqBase = "AliqBase";
            public static readonly string Agrupa = "Agrupa";
            public static readonly string CatImposto = "CatImposto";
            public static readonly string CodAjusteId = "CodAjusteId";
            public static readonly string CodAjusteName = "CodAjusteName";
            public static readonly string Complemento = "Complemento";
            public static readonly string DataVigencia = "DataVigencia";
            public static readonly string DescricaoInfAdicional = "DescricaoInfAdicional";
            public static readonly string DescricaoUtilizacao = "DescricaoUtilizacao";
            public static readonly string DescricaoProcesso = "DescricaoProcesso";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Id = "Id";
            public static readonly string ImpostoId = "ImpostoId";
            public static readonly string InformarNotaNaObservacao = "InformarNotaNaObservacao";
            public static readonly string CodigoObrigacao = "CodigoObrigacao";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string DiasVencimento = "DiasVencimento";
            public static readonly string IndicadorApuracaoICMSid = "IndicadorApuracaoICMSid";
            public static readonly string IndOperacao = "IndOperacao";
            public static readonly string CodigoInfAdicional = "CodigoInfAdicional";
            public static readonly string NumeroDeclaracao = "NumeroDeclaracao";
            public static readonly string CodigoUtilizacao = "CodigoUtilizacao";
            public static readonly string GerarDocumentoArrecadacao = "GerarDocumentoArrecadacao";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string OrigemProcesso = "OrigemProcesso";
            public static readonly string ValorFixoAjuste = "ValorFixoAjuste";
            public static readonly string DestacarItem = "DestacarItem";
            public static readonly string Operacao = "Operacao";
        }

        // Fields
        private readonly TableAdapterField m_CatImposto;
        /// <summary>
        /// Backing fields, one per column; each is created in the constructor, and the matching
        /// property goes through it for both get and set.
        /// </summary>
        private readonly TableAdapterField m_CFOP;
        private readonly TableAdapterField m_AliqBase;
        private readonly TableAdapterField m_Agrupa;
        private readonly TableAdapterField m_CodAjusteId;
        private readonly TableAdapterField m_CodAjusteName;
        private readonly TableAdapterField m_Complemento;
        private readonly TableAdapterField m_DataVigencia;
        private readonly TableAdapterField m_DescricaoProcesso;
        private readonly TableAdapterField m_DescricaoInfAdicional;
        private readonly TableAdapterField m_DescricaoUtilizacao;
        private readonly TableAdapterField m_EntidadeId;
        private readonly TableAdapterField m_Id;
        private readonly TableAdapterField m_ImpostoId;
        private readonly TableAdapterField m_InformarNotaNaObservacao;
        private readonly TableAdapterField m_CodigoObrigacao;
        private readonly TableAdapterField m_CodigoReceita;
        private readonly TableAdapterField m_DiasVencimento;
        private readonly TableAdapterField m_IndicadorApuracaoICMSid;
        private readonly TableAdapterField m_IndOperacao;
        private readonly TableAdapterField m_CodigoInfAdicional;
        private readonly TableAdapterField m_NumeroDeclaracao;
        private readonly TableAdapterField m_CodigoUtilizacao;
        private readonly TableAdapterField m_GerarDocumentoArrecadacao;
        private readonly TableAdapterField m_DestacarItem;
        private readonly TableAdapterField m_Operacao;

        /// <summary>
        /// Like the rest, these three must be assigned in the constructor, or their properties
        /// would throw NullReferenceException on first use.
        /// </summary>
        private readonly TableAdapterField m_NumeroProcesso;
        private readonly TableAdapterField m_OrigemProcesso;
        private readonly TableAdapterField m_ValorFixoAjuste;

        // Constructors
        public MovimentoAjusteVinculado() : base(Definition.TableName, true)
        {
            // Id is built with the overload that takes two numbers and two flags after the DbType;
            // no other field passes those flags.
            m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
            m_ImpostoId = new TableAdapterField(FieldsName.ImpostoId, FieldsDescription.ImpostoId, DbType.Int32);
            m_DataVigencia = new TableAdapterField(FieldsName.DataVigencia, FieldsDescription.DataVigencia, DbType.DateTime);
            m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
            // Text columns use the overload with a number in place of a DbType, here 15; the other
            // text columns pass 3, 5, 30, 50, 100 or 200.
            m_CodAjusteId = new TableAdapterField(FieldsName.CodAjusteId, FieldsDescription.CodAjusteId, 15);
            m_CodAjusteName = new TableAdapterField(FieldsName.CodAjusteName, FieldsDescription.CodAjusteName, 200);
            m_CatImposto = new TableAdapterField(FieldsName.CatImposto, FieldsDescription.CatImposto, DbType.Int32);
            m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
            m_InformarNotaNaObservacao = new TableAdapterField(FieldsName.InformarNotaNaObservacao, FieldsDescription.InformarNotaNaObservacao, DbType.Boolean);
            m_CodigoObrigacao = new TableAdapterField(FieldsName.CodigoObrigacao, FieldsDescription.CodigoObrigacao, 3);
            m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 30);
            m_DiasVencimento = new TableAdapterField(FieldsName.DiasVencimento, FieldsDescription.DiasVencimento, DbType.Int32);
            m_Agrupa = new TableAdapterField(FieldsName.Agrupa, FieldsDescription.Agrupa, DbType.Boolean);
            m_IndicadorApuracaoICMSid = new TableAdapterField(FieldsName.IndicadorApuracaoICMSid, FieldsDescription.IndicadorApuracaoICMSid, DbType.Int32);
            m_IndOperacao = new TableAdapterField(FieldsName.IndOperacao, FieldsDescription.IndOperacao, DbType.Int32);
            m_AliqBase = new TableAdapterField(FieldsName.AliqBase, FieldsDescription.AliqBase, DbType.Decimal);
            m_CodigoInfAdicional = new TableAdapterField(FieldsName.CodigoInfAdicional, FieldsDescription.CodigoInfAdicional, 200);
            m_DescricaoInfAdicional = new TableAdapterField(FieldsName.DescricaoInfAdicional, FieldsDescription.DescricaoInfAdicional, 100);
            m_NumeroDeclaracao = new TableAdapterField(FieldsName.NumeroDeclaracao, FieldsDescription.NumeroDeclaracao, 50);
            m_CodigoUtilizacao = new TableAdapterField(FieldsName.CodigoUtilizacao, FieldsDescription.CodigoUtilizacao, DbType.Int32);
            m_CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 5);
            m_GerarDocumentoArrecadacao = new TableAdapterField(FieldsName.GerarDocumentoArrecadacao, FieldsDescription.GerarDocumentoArrecadacao, DbType.Boolean);
            m_DescricaoUtilizacao = new TableAdapterField(FieldsName.DescricaoUtilizacao, FieldsDescription.DescricaoUtilizacao, 200);
            m_NumeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 200);
            m_DescricaoProcesso = new TableAdapterField(FieldsName.DescricaoProcesso, FieldsDescription.DescricaoProcesso, 200);
            m_OrigemProcesso = new TableAdapterField(FieldsName.OrigemProcesso, FieldsDescription.OrigemProcesso, DbType.Int32);
            // ValorFixoAjuste passes two numbers after DbType.Decimal, while AliqBase is declared
            // Decimal without them; both are read back through GetDecimal.
            m_ValorFixoAjuste = new TableAdapterField(FieldsName.ValorFixoAjuste, FieldsDescription.ValorFixoAjuste, DbType.Decimal, 19, 2);
            m_DestacarItem = new TableAdapterField(FieldsName.DestacarItem, FieldsDescription.DestacarItem, DbType.Boolean);
            m_Operacao = new TableAdapterField(FieldsName.Operacao, FieldsDescription.Operacao, DbType.Int32);
            // Each instance subscribes its own handler, so validation and date truncation run
            // whenever this adapter raises OnBeforeAdd.
            OnBeforeAdd += MovimentoAjusteVinculado_OnBeforeAdd;
            // Defaults go through the property setters, which dereference the backing fields, so
            // these lines must stay after every field is created; the enum is boxed to object
            // before To<int>() converts it.
            IndOperacao = ((object)IndicadorOperacaoESEnum.NaoDefinido).To<int>();
            // A new row carries the Sefaz origin unless a caller sets OrigemProcesso before adding
            // it.
            OrigemProcesso = ((object)OrigemProcessoFiscalEnum.Sefaz).To<int>();
            // Because Operacao is set here, a fresh instance reports NaoDefinido's number rather
            // than the -1 the getter returns for a null value.
            Operacao = ((object)IndTipoApuracaoEnum.NaoDefinido).To<int>();
        }

        // Methods
        private void MovimentoAjusteVinculado_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // Validation runs first; if it throws, the truncation below is skipped and the
            // exception leaves the handler.
            ValidFields();
            // Keeps only the date part: a value at 14:35 is stored as 00:00 of the same day. An
            // unset date reads as DateTime.Now through the getter, so it is saved as today at
            // midnight.
            DataVigencia = DataVigencia.Date;
        }

        /// <summary>
        /// Checks entity, then tax, then effective date, and throws a plain Exception naming the
        /// first bad field; it also replaces LogCollection with a new empty list on every call.
        /// </summary>
        private void ValidFields()
        {
            LogCollection = new List<Log>();
            // Zero counts as missing for both ids; any other value, negative included, passes.
            if (EntidadeId == 0)
            {
                throw new Exception("Campo [Entidade] inválido");
            }
            if (ImpostoId == 0)
            {
                throw new Exception("Campo [Imposto] inválido");
            }
            // DataVigencia is read through its getter, which turns a stored DateTime.MinValue into
            // the current time, so an unset date passes; a stored DateTime.MaxValue is the value
            // that fails here.
            if (DataVigencia <= DateTime.MinValue || DataVigencia >= DateTime.MaxValue)
            {
                throw new Exception("Campo [Data de Vigência] inválido");
            }
        }


        // Properties
        public int Id
        {
            get
            {
                // Column properties follow this shape: the getter uses the field's typed reader
                // and the setter assigns the raw value to Value, with no checks at this level.
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }
        /// <summary>
        /// Must be non-zero on add; GetByFilter filters on it only when the requested id is
        /// non-zero.
        /// </summary>
        public int ImpostoId
        {
            get
            {
                return m_ImpostoId.GetInt32();
            }
            set
            {
                m_ImpostoId.Value = value;
            }
        }
        public string CodAjusteId
        {
            get
            {
                return m_CodAjusteId.GetString();
            }
            set
            {
                m_CodAjusteId.Value = value;
            }
        }
        public string CodAjusteName
        {
            get
            {
                return m_CodAjusteName.GetString();
            }
            set
            {
                m_CodAjusteName.Value = value;
            }
        }
        public bool Agrupa
        {
            get
            {
                return m_Agrupa.GetBoolean();
            }
            set
            {
                m_Agrupa.Value = value;
            }
        }
        public DateTime DataVigencia
        {
            get
            {
                // When the stored value equals DateTime.MinValue the current time is returned
                // instead, so two reads of an unset date can give different results.
                return (m_DataVigencia.GetDateTime() != DateTime.MinValue) ? m_DataVigencia.GetDateTime() : DateTime.Now;
            }
            set
            {
                // The value is stored as given, time of day included; the time is removed only by
                // the OnBeforeAdd handler.
                m_DataVigencia.Value = value;
            }
        }

        /// <summary>
        /// GetByFilter matches this column against its array of tax types with an In condition.
        /// </summary>
        public int CatImposto
        {
            get
            {
                return m_CatImposto.GetInt32();
            }
            set
            {
                m_CatImposto.Value = value;
            }
        }
        public string Complemento
        {
            get
            {
                return m_Complemento.GetString();
            }
            set
            {
                m_Complemento.Value = value;
            }
        }
        public bool InformarNotaNaObservacao
        {
            get
            {
                return m_InformarNotaNaObservacao.GetBoolean();
            }
            set
            {
                m_InformarNotaNaObservacao.Value = value;
            }
        }
        public string CodigoObrigacao
        {
            get
            {
                return m_CodigoObrigacao.GetString();
            }
            set
            {
                m_CodigoObrigacao.Value = value;
            }
        }
        public string CodigoReceita
        {
            get
            {
                return m_CodigoReceita.GetString();
            }
            set
            {
                m_CodigoReceita.Value = value;
            }
        }
        public int DiasVencimento
        {
            get
            {
                return m_DiasVencimento.GetInt32();
            }
            set
            {
                m_DiasVencimento.Value = value;
            }
        }
        /// <summary>
        /// Must be non-zero when a row is added, and GetByFilter always adds a condition on it.
        /// </summary>
        public int EntidadeId
        {
            get
            {
                return m_EntidadeId.GetInt32();
            }
            set
            {
                m_EntidadeId.Value = value;
            }
        }
        public int IndicadorApuracaoICMSid
        {
            get
            {
                return m_IndicadorApuracaoICMSid.GetInt32();
            }
            set
            {
                m_IndicadorApuracaoICMSid.Value = value;
            }
        }
        /// <summary>
        /// Starts at IndicadorOperacaoESEnum.NaoDefinido's number from the constructor; the setter
        /// accepts any int.
        /// </summary>
        public int IndOperacao
        {
            get
            {
                return m_IndOperacao.GetInt32();
            }
            set
            {
                m_IndOperacao.Value = value;
            }
        }
        public decimal AliqBase
        {
            get
            {
                return m_AliqBase.GetDecimal();
            }
            set
            {
                m_AliqBase.Value = value;
            }
        }
        public string CodigoInfAdicional
        {
            get
            {
                return m_CodigoInfAdicional.GetString();
            }
            set
            {
                m_CodigoInfAdicional.Value = value;
            }
        }
        public string DescricaoInfAdicional
        {
            get
            {
                return m_DescricaoInfAdicional.GetString();
            }
            set
            {
                m_DescricaoInfAdicional.Value = value;
            }
        }
        public string NumeroDeclaracao
        {
            get
            {
                return m_NumeroDeclaracao.GetString();
            }
            set
            {
                m_NumeroDeclaracao.Value = value;
            }
        }
        public int CodigoUtilizacao
        {
            get
            {
                return m_CodigoUtilizacao.GetInt32();
            }
            set
            {
                m_CodigoUtilizacao.Value = value;
            }
        }
        /// <summary>
        /// Built with the number 5 in place of a DbType and read back through GetString.
        /// </summary>
        public string CFOP
        {
            get
            {
                return this.m_CFOP.GetString();
            }
            set
            {
                this.m_CFOP.Value = value;
            }
        }
        public bool GerarDocumentoArrecadacao
        {
            get
            {
                return m_GerarDocumentoArrecadacao.GetBoolean();
            }
            set
            {
                m_GerarDocumentoArrecadacao.Value = value;
            }
        }
        public string DescricaoUtilizacao
        {
            get
            {
                return this.m_DescricaoUtilizacao.GetString();
            }
            set
            {
                this.m_DescricaoUtilizacao.Value = value;
            }
        }
        public string NumeroProcesso
        {
            get
            {
                return m_NumeroProcesso.GetString();
            }
            set
            {
                m_NumeroProcesso.Value = value;
            }
        }
        public string DescricaoProcesso
        {
            get
            {
                return m_DescricaoProcesso.GetString();
            }
            set
            {
                m_DescricaoProcesso.Value = value;
            }
        }
        /// <summary>
        /// Starts as OrigemProcessoFiscalEnum.Sefaz's number; unlike Operacao, a null stored value
        /// is not mapped to a sentinel here.
        /// </summary>
        public int OrigemProcesso
        {
            get
            {
                return m_OrigemProcesso.GetInt32();
            }
            set
            {
                m_OrigemProcesso.Value = value;
            }
        }
        public decimal ValorFixoAjuste
        {
            get
            {
                return m_ValorFixoAjuste.GetDecimal();
            }
            set
            {
                m_ValorFixoAjuste.Value = value;
            }
        }
        public bool DestacarItem
        {
            get
            {
                return m_DestacarItem.GetBoolean();
            }
            set
            {
                m_DestacarItem.Value = value;
            }
        }

        /// <summary>
        /// Builds one query from this instance's fields and returns the matching rows. Example:
        /// GetByFilter(5, 0, new[] { 1, 2 }) adds EntidadeId 5 and CatImposto In (1, 2), with no
        /// ImpostoId condition.
        /// </summary>
        public List<MovimentoAjusteVinculado> GetByFilter(int pEntidade, int pImpostoId, int[] pTipoImposto)
        {
            // The conditions below refer to this instance's field objects, which is why the query
            // is created on this adapter.
            var tableQuery = new TableQuery(this, false);
            // Added unconditionally, so an entity of 0 is still applied as a filter instead of
            // being skipped like a zero tax id.
            tableQuery.Where.Add(new QueryParam(m_EntidadeId, pEntidade));
            // Zero means any tax: the ImpostoId condition is left out.
            if (pImpostoId != 0)
            {
                tableQuery.Where.Add(new QueryParam(m_ImpostoId, pImpostoId));
            }
            // The null-conditional makes a null array compare as false, so a null array and an
            // empty one both leave tax types unfiltered.
            if (pTipoImposto?.Length > 0)
            {
                tableQuery.Where.Add(new QueryParam(m_CatImposto, eCondition.In, pTipoImposto));
            }
            return FillCollection<MovimentoAjusteVinculado>(tableQuery, null);
        }

        /// <summary>
        /// Unlike the other int properties, this getter checks for a null stored value and returns
        /// -1 for it instead of calling GetInt32.
        /// </summary>
        public int Operacao {
            get
            {
                if (m_Operacao.Value != null)
                    return m_Operacao.GetInt32();
                else
                    return -1;
            }
            set
            {
                m_Operacao.Value = value;
            }
        }

        /// <summary>
        /// Both directions go through the int property, so a null stored value comes out as
        /// (IndTipoApuracaoEnum)(-1), which need not be a named member.
        /// </summary>
        public IndTipoApuracaoEnum OperacaoEnum
        {
            get
            {
                return (IndTipoApuracaoEnum)Operacao;
            }
            set
            {
                // Converts the boxed enum with To<int>(), the same path the constructor uses for
                // the default.
                Operacao = ((object)value).To<int>();
            }
        }

    }
}
