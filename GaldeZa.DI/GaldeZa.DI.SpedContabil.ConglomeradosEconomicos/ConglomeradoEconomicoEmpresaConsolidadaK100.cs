/*
 * Maps one consolidated-company row of the conglomerate tables onto a TableAdapter, with each
 * column exposed as a typed property backed by a TableAdapterField. Adds and updates both pass
 * through Salvar. Salvar runs ValidarEmpresa and throws one exception built from every collected
 * message. Validation compares dates against the period loaded through ObterPeriodo from
 * BlocoKPeriodoId, so that key should be set before saving. Removal first deletes the related K110
 * corporate-event rows returned by ObterEventosSocietario, filtered by this row's Id and
 * ParametroEcdId.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;
using GaldeZa.Comum;
using GaldeZa.DI.SpedContabil;
using System.Xml.Serialization;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoEmpresaConsolidadaK100 : TableAdapter
    {
        /// <summary>
        /// Id is the value ObterEventosSocietario matches against EmpresaConsolidadaId in the K110
        /// table, so removal cascades only to events of this row.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Links to the period row: ObterPeriodo loads ConglomeradoEconomicoPeriodoK030 by this
        /// key, and ValidarEmpresa compares that period's final-date year with DataInicial.
        /// </summary>
        private readonly TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);
        /// <summary>
        /// Must be non-zero for ValidarEmpresa to pass, and also scopes the K110 lookup in
        /// ObterEventosSocietario.
        /// </summary>
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);

        /// <summary>
        /// CodigoDaEmpresa must be greater than zero to pass validation, while NomeDaEmpresa, Cnpj
        /// and EventoSocietario only need to be non-empty.
        /// </summary>
        private readonly TableAdapterField m_CodigoDaEmpresa = new TableAdapterField(FieldsName.CodigoDaEmpresa, FieldsDescription.CodigoDaEmpresa, DbType.Int32);
        private readonly TableAdapterField m_NomeDaEmpresa = new TableAdapterField(FieldsName.NomeDaEmpresa, FieldsDescription.NomeDaEmpresa, 200);
        private readonly TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 14);
        private readonly TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, 6);
        private readonly TableAdapterField m_EventoSocietario = new TableAdapterField(FieldsName.EventoSocietario, FieldsDescription.EventoSocietario, 1);
        private readonly TableAdapterField m_PercentualDeParticipacao = new TableAdapterField(FieldsName.PercentualDeParticipacao, FieldsDescription.PercentualDeParticipacao, DbType.Decimal);
        private readonly TableAdapterField m_PercentualDeConsolidacao = new TableAdapterField(FieldsName.PercentualDeConsolidacao, FieldsDescription.PercentualDeConsolidacao, DbType.Decimal);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        /// <summary>
        /// Hooks are wired per instance: removal cascades to K110 children, and add and update both
        /// run the same Salvar validation.
        /// </summary>
        public ConglomeradoEconomicoEmpresaConsolidadaK100() : base(Definition.TableName, false)
        {
            OnBeforeRemove += ConglomeradoEconomicoEmpresaConsolidadaK100_OnBeforeRemove;
            OnBeforeAdd += new TableAdapterEventHandler(Salvar);
            OnBeforeUpdate += new TableAdapterEventHandler(Salvar);
        }

        /// <summary>
        /// Deletes each K110 child before this row goes, so its event rows are removed along with
        /// it. One query loads the list, then each item's own Remove is called in turn.
        /// </summary>
        private void ConglomeradoEconomicoEmpresaConsolidadaK100_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ObterEventosSocietario().ForEach(c => c.Remove());
        }

        /// <summary>
        /// Both key pairs are passed as filters, so only K110 rows matching this Id and this
        /// ParametroEcdId come back. An event under another parameter set is not returned even when
        /// its company id matches.
        /// </summary>
        public List<ConglomeradoEconomicoEventoSocietarioK110> ObterEventosSocietario()
        {
            return DBTaxOne.GetAll<ConglomeradoEconomicoEventoSocietarioK110>(new KeyValuePair<string, object>(ConglomeradoEconomicoEventoSocietarioK110.FieldsName.EmpresaConsolidadaId, Id), new KeyValuePair<string, object>(ConglomeradoEconomicoEventoSocietarioK110.FieldsName.ParametroEcdId, ParametroEcdId));
        }

        /// <summary>
        /// Shared handler for OnBeforeAdd and OnBeforeUpdate. Any message from ValidarEmpresa
        /// becomes one exception whose text FormatarMensagensDeErros builds from all messages
        /// together, thrown out of the before-event.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            Dictionary<string, string> mensagensDeErro = ValidarEmpresa();
            if (mensagensDeErro.Any())
                throw new Exception(SpedContabilHelpers.SpedContabilHelpers.FormatarMensagensDeErros(mensagensDeErro));
        }

        /// <summary>
        /// Checks every rule and collects the failures keyed by field name, without stopping at the
        /// first one. Each rule uses its own key, so Add never meets a duplicate. For example, an
        /// empty NomeDaEmpresa together with CodigoDaEmpresa 0 yields two entries, and Salvar
        /// reports both.
        /// </summary>
        private Dictionary<string, string> ValidarEmpresa()
        {
            // The period is loaded first because the year check below needs its DataFinal.
            ConglomeradoEconomicoPeriodoK030 periodo = ObterPeriodo();
            Dictionary<string, string> mensagensDeErro = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(EventoSocietario))
                mensagensDeErro.Add(FieldsName.EventoSocietario, $"O {FieldsDescription.EventoSocietario} deve ser preenchido!");
            if (string.IsNullOrEmpty(NomeDaEmpresa))
                mensagensDeErro.Add(FieldsName.NomeDaEmpresa, $"O nome da empresa deve ser informado");
            if (CodigoDaEmpresa <= 0)
                mensagensDeErro.Add(FieldsName.CodigoDaEmpresa, $"O código da empresa deve ser informado");
            if (string.IsNullOrEmpty(Cnpj))
                mensagensDeErro.Add(FieldsName.Cnpj, $"O CNPJ deve ser informado!");

            // Only the year is compared. DataInicial 2023-03-01 passes against a period ending
            // 2023-12-31 but fails against one ending 2022-12-31.
            if (DataInicial.Year != periodo.DataFinal.Year)
                mensagensDeErro.Add(FieldsName.DataInicial, $"O ano da data [{DataInicial}], deve corresponder ao ano da data final do periodo (Registro K100)");

            // Equal dates are accepted; only a DataFinal strictly earlier than DataInicial is
            // reported.
            if (DataFinal < DataInicial)
                mensagensDeErro.Add(FieldsName.DataFinal, $"A data final [{DataFinal}]. não pode ser anterior a data inicial [{DataInicial}]!");

            if (ParametroEcdId == 0)
                mensagensDeErro.Add(FieldsName.ParametroEcdId, $"Não foi informado ParametroEcdId");

            return mensagensDeErro;
        }

        /// <summary>
        /// TableName is passed to the base constructor, tying this adapter to that table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoEmpresaConsolidadaK100";
        }

        /// <summary>
        /// Column names used to build the fields and as keys in both the validation messages and
        /// ObterColunas.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "ParametroEcdId";

            public static readonly string CodigoDaEmpresa = "CodigoDaEmpresa";
            public static readonly string NomeDaEmpresa = "NomeDaEmpresa";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Pais = "Pais";
            public static readonly string EventoSocietario = "EventoSocietario";
            public static readonly string PercentualDeParticipacao = "PercentualDeParticipacao";
            public static readonly string PercentualDeConsolidacao = "PercentualDeConsolidacao";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        /// <summary>
        /// Display labels paired with each column; FieldsDescription.EventoSocietario is also
        /// inserted into its own validation message.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "Parametro Ecd Id";

            public static readonly string CodigoDaEmpresa = "Código Da Empresa";
            public static readonly string NomeDaEmpresa = "Nome Da Empresa";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string Pais = "Pais";
            public static readonly string EventoSocietario = "Evento Societário";
            public static readonly string PercentualDeParticipacao = "Percentual De Participação";
            public static readonly string PercentualDeConsolidacao = "Percentual De Consolidação";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }

        /// <summary>
        /// Every property reads through the typed getter of its backing TableAdapterField and
        /// writes to that field's Value, so values live in the adapter's field storage rather than
        /// in a plain C# field.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int BlocoKPeriodoId
        {
            get { return m_BlocoKPeriodoId.GetInt32(); }
            set { m_BlocoKPeriodoId.Value = value; }
        }

        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }

        public int CodigoDaEmpresa
        {
            get { return m_CodigoDaEmpresa.GetInt32(); }
            set { m_CodigoDaEmpresa.Value = value; }
        }

        public string NomeDaEmpresa
        {
            get { return m_NomeDaEmpresa.GetString(); }
            set { m_NomeDaEmpresa.Value = value; }
        }

        public string Cnpj
        {
            get { return m_Cnpj.GetString(); }
            set { m_Cnpj.Value = value; }
        }

        public string Pais
        {
            get { return m_Pais.GetString(); }
            set { m_Pais.Value = value; }
        }

        public string EventoSocietario
        {
            get { return m_EventoSocietario.GetString(); }
            set { m_EventoSocietario.Value = value; }
        }

        public decimal PercentualDeParticipacao
        {
            get { return m_PercentualDeParticipacao.GetDecimal(); }
            set { m_PercentualDeParticipacao.Value = value; }
        }

        public decimal PercentualDeConsolidacao
        {
            get { return m_PercentualDeConsolidacao.GetDecimal(); }
            set { m_PercentualDeConsolidacao.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        /// <summary>
        /// Fetches the period row by BlocoKPeriodoId with a fresh lookup on each call;
        /// ValidarEmpresa calls it once per save.
        /// </summary>
        public ConglomeradoEconomicoPeriodoK030 ObterPeriodo()
        {
            return DBTaxOne.GetByKey<ConglomeradoEconomicoPeriodoK030>(BlocoKPeriodoId);
        }

        /// <summary>
        /// Maps column name to display label for the business columns only, leaving out Id,
        /// BlocoKPeriodoId and ParametroEcdId. A new dictionary is built on each call, so a caller
        /// can change it without affecting other callers.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            return new Dictionary<string, string>
            {
                [FieldsName.CodigoDaEmpresa] = FieldsDescription.CodigoDaEmpresa,
                [FieldsName.NomeDaEmpresa] = FieldsDescription.NomeDaEmpresa,
                [FieldsName.Cnpj] = FieldsDescription.Cnpj,
                [FieldsName.Pais] = FieldsDescription.Pais,
                [FieldsName.EventoSocietario] = FieldsDescription.EventoSocietario,
                [FieldsName.PercentualDeParticipacao] = FieldsDescription.PercentualDeParticipacao,
                [FieldsName.PercentualDeConsolidacao] = FieldsDescription.PercentualDeConsolidacao,
                [FieldsName.DataInicial] = FieldsDescription.DataInicial,
                [FieldsName.DataFinal] = FieldsDescription.DataFinal
            };
        }
    }
}
