/*
 * Maps one row of the DemonstracaoDeResultadosPeriodo table: a DLPA or DMPL statement period under
 * an accounting parameter. It holds the statement type, an identification code, a start and end
 * date, and a header. Before each add or update, Salvar calls Validar, which checks the period
 * against the last day of the parameter's year, and throws if any rule fails. Before a remove, the
 * handler deletes the period's RegistroDlpaDmpl rows, which in turn delete their FatoContabil
 * rows, and then its DemonstracaoDeResultadosOutraInformacao rows. The navigation properties query
 * the database afresh each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.Entidades;
using static GaldeZa.DI.SpedContabil.SpedContabilHelpers.SpedContabilHelpers;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class DemonstracaoDeResultadosPeriodo : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoDeResultadosPeriodo";
        }

        /// <summary>
        /// Column names. Queries on the parameter column must use FieldsName.ParametroEcdId,
        /// because that string differs from the property name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ParametroEcdId = "ParamentroEcdId";
            public static readonly string TipoDemonstracaoId = "TipoDemonstracaoId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string IdentificacaoDaDesmonstracaoId = "IdentificacaoDaDesmonstracaoId";
            public static readonly string Cabecalho = "Cabecalho";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string TipoDemonstracaoId = "Tipo de Demonstração";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string IdentificacaoDaDesmonstracaoId = "Identificação Da Demonstração";
            public static readonly string Cabecalho = "Cabeçalho";
        }

        private readonly TableAdapterField m_Id
            = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_ParametroEcdId
            = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);

        private readonly TableAdapterField m_TipoDemonstracaoId
            = new TableAdapterField(FieldsName.TipoDemonstracaoId, FieldsDescription.TipoDemonstracaoId, DbType.Int32);

        private readonly TableAdapterField m_EntidadeId
            = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_DataInicial
            = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);

        private readonly TableAdapterField m_DataFinal
            = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        private readonly TableAdapterField m_IdentificacaoDaDemonstracaoId
            = new TableAdapterField(FieldsName.IdentificacaoDaDesmonstracaoId,
                FieldsDescription.IdentificacaoDaDesmonstracaoId, DbType.Int32);

        private readonly TableAdapterField m_Cabecalho
            = new TableAdapterField(FieldsName.Cabecalho, FieldsDescription.Cabecalho, 200);

        /// <summary>
        /// Validation is tied to both add and update. The cascade delete is tied to remove.
        /// </summary>
        public DemonstracaoDeResultadosPeriodo() : base(Definition.TableName, false)
        {
            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
            OnBeforeRemove += DesmonstracaoDeResultadosPeriodo_OnBeforeRemove;
        }

        /// <summary>
        /// Both child lists are fetched before any removal starts. Each RegistroDlpaDmpl.Remove
        /// fires that class's own OnBeforeRemove, which deletes its FatoContabil rows first, so the
        /// whole tree under this period goes.
        /// </summary>
        private void DesmonstracaoDeResultadosPeriodo_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            var registros = ObterRegistrosDlpaDmplFilhos;
            var outrasInformacoes = ObterOutasInformacoes;

            registros.ForEach(c => c.Remove());
            outrasInformacoes.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Collects every failure first and then throws one Exception whose message numbers them
        /// all, so the user sees all problems at once.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            var erros = Validar();

            if (erros.Any()) throw new Exception(erros.FormatarMensagensDeErros());
        }

        /// <summary>
        /// Error keys are three FieldsName constants plus "DataSuperiorAUmAno". Each is added at
        /// most once, so Dictionary.Add cannot hit a duplicate. Example: with year "2023",
        /// DataInicial 2023-01-01 and DataFinal 2024-01-15, DataFinal passes the year end and
        /// AddYears(1) gives 2024-01-01, which is earlier than DataFinal, so two errors are
        /// reported. With DataFinal 2024-01-01 the span check passes, because the values are equal
        /// rather than less.
        /// </summary>
        private Dictionary<string, string> Validar()
        {
            var dicionarioDeErros = new Dictionary<string, string>();
            var parametro = Parametro;
            // Throws here, before any rule is checked, when the parameter's Ano is not all digits.
            // In that case the caller gets that message instead of the numbered list.
            var DataFinalDoPeriodo = ObterDataFinalDoPeriodo(parametro);

            if (DataInicial > DataFinalDoPeriodo)
                dicionarioDeErros.Add(FieldsName.DataInicial,
                    $"A data inicial {DataInicial}, nao pode ser maior que a data final do período {DataFinalDoPeriodo}");

            if (DataFinal > DataFinalDoPeriodo)
                dicionarioDeErros.Add(FieldsName.DataFinal,
                    $"A data final {DataFinal}, nao pode ser maior que a data final do período {DataFinalDoPeriodo}");

            if (string.IsNullOrEmpty(Cabecalho))
                dicionarioDeErros.Add(FieldsName.Cabecalho, "O cabeçalho deve ser informado!");

            // The span limit is one calendar year from DataInicial, measured with AddYears rather
            // than a count of days.
            if (DataInicial.AddYears(1) < DataFinal)
                dicionarioDeErros.Add("DataSuperiorAUmAno", "O período das demonstrações abrange mais de um ano.");

            return dicionarioDeErros;
        }

        /// <summary>
        /// Rejects a null, empty or non-digit Ano ("20a3" fails, "2023" passes). It then returns
        /// the last day of that year, as computed by LastDayOfYear.
        /// </summary>
        public DateTime ObterDataFinalDoPeriodo(ParametroSpedContabil parametro)
        {
            if (!parametro.Ano.AnoNumerico())
                throw new Exception("O ano [" + parametro.Ano + "], informado no parametro, não é um ano válido!");

            return parametro.Ano.To<int>().ObterUltimoDiaDoAno();
        }

        /// <summary>
        /// Loads the parameter by ParametroEcdId on each access. Validar reads it once into a local
        /// so that it is looked up only one time.
        /// </summary>
        public ParametroSpedContabil Parametro => DBTaxOne.GetByKey<ParametroSpedContabil>(ParametroEcdId);

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int ParametroEcdId
        {
            get => m_ParametroEcdId.GetInt32();
            set => m_ParametroEcdId.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public int TipoDemonstracaoId
        {
            get => m_TipoDemonstracaoId.GetInt32();
            set => m_TipoDemonstracaoId.Value = value;
        }

        /// <summary>
        /// A plain cast with no range check: an id with no matching TipoDemonstracaoEnum member
        /// still converts.
        /// </summary>
        public TipoDemonstracaoEnum TipoDemonstracao
        {
            get => (TipoDemonstracaoEnum) TipoDemonstracaoId;
            set => TipoDemonstracaoId = value.To<int>();
        }


        public DateTime DataInicial
        {
            get => m_DataInicial.GetDateTime();
            set => m_DataInicial.Value = value;
        }

        public DateTime DataFinal
        {
            get => m_DataFinal.GetDateTime();
            set => m_DataFinal.Value = value;
        }

        public int IdentificacaoDaDesmonstracaoId
        {
            get => m_IdentificacaoDaDemonstracaoId.GetInt32();
            set => m_IdentificacaoDaDemonstracaoId.Value = value;
        }

        /// <summary>
        /// A plain cast: any stored integer converts, even one with no member in
        /// IdentificacaoDemonstracaoEnum.
        /// </summary>
        public IdentificacaoDemonstracaoEnum IdentificacaoDemonstracaoEnum
        {
            get => (IdentificacaoDemonstracaoEnum) IdentificacaoDaDesmonstracaoId;
            set => IdentificacaoDaDesmonstracaoId = value.To<int>();
        }

        public string Cabecalho
        {
            get => m_Cabecalho.GetString();
            set => m_Cabecalho.Value = value;
        }

        /// <summary>
        /// Makes two lookups: first the parameter, then the Entidade whose key is the parameter's
        /// Entidade value.
        /// </summary>
        public Entidade ObterEntidadeDoParametro()
            => DBTaxOne.GetByKey<Entidade>(ObterParametro.Entidade);

        public ParametroSpedContabil ObterParametro => DBTaxOne.GetByKey<ParametroSpedContabil>(ParametroEcdId);

        /// <summary>
        /// Returns every RegistroDlpaDmpl whose PeriodoId equals this row's Id. The remove handler
        /// uses it for the cascade.
        /// </summary>
        public List<RegistroDlpaDmpl> ObterRegistrosDlpaDmplFilhos =>
            DBTaxOne.GetAll<RegistroDlpaDmpl>(new KeyValuePair<string, object>(RegistroDlpaDmpl.FieldsName.PeriodoId,
                Id));

        /// <summary>
        /// Returns every other-information row whose PeriodoId equals this row's Id. The remove
        /// handler also uses it.
        /// </summary>
        public List<DemonstracaoDeResultadosOutraInformacao> ObterOutasInformacoes =>
            DBTaxOne.GetAll<DemonstracaoDeResultadosOutraInformacao>(
                new KeyValuePair<string, object>(DemonstracaoDeResultadosOutraInformacao.FieldsName.PeriodoId, Id));
    }
}
