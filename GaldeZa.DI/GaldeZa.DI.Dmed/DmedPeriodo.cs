/*
 * Maps one row of the DmedPeriodo table to an object. Each column is a TableAdapterField, and each
 * public property reads or writes through its field, using the getter that matches the column
 * type. The constructor subscribes to OnAfterSelect, and the handler loads the period's
 * DmedMovimento and DmedBeneficiario rows into two lists keyed by this period's Id. FieldsName
 * holds the column names and FieldsDescription the labels passed alongside them. DmedStore fetches
 * a period of this type by DmedId.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.Dmed
{
    public class DmedPeriodo : TableAdapter
    {
        /// <summary>
        /// Id is the one field built with extra arguments beyond name, description and type. Its
        /// value is the key that LoadDmedMovimento and LoadDmedMovimentoCpf filter by.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);
        private TableAdapterField m_Retificadora = new TableAdapterField(FieldsName.Retificadora, FieldsDescription.Retificadora, DbType.Boolean);
        /// <summary>
        /// Fields built with a number instead of a DbType back the string properties below, which
        /// read them with GetString.
        /// </summary>
        private TableAdapterField m_Cpf = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 20);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 60);
        private TableAdapterField m_Ddd = new TableAdapterField(FieldsName.Ddd, FieldsDescription.Ddd, 4);
        private TableAdapterField m_Fone = new TableAdapterField(FieldsName.Fone, FieldsDescription.Fone, 15);
        private TableAdapterField m_Ramal = new TableAdapterField(FieldsName.Ramal, FieldsDescription.Ramal, 10);
        private TableAdapterField m_Fax = new TableAdapterField(FieldsName.Fax, FieldsDescription.Fax, 15);
        private TableAdapterField m_Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 60);
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 20);
        private TableAdapterField m_NomeEmpresa = new TableAdapterField(FieldsName.NomeEmpresa, FieldsDescription.NomeEmpresa, 150);
        private TableAdapterField m_NaturezaId = new TableAdapterField(FieldsName.NaturezaId, FieldsDescription.NaturezaId, DbType.Int32);
        /// <summary>
        /// The field name m_CpcResponsavelCnpj differs from its column, but the column comes from
        /// FieldsName.CpfResponsavelCnpj, and the property CpfResponsavelCnpj reads and writes this
        /// field.
        /// </summary>
        private TableAdapterField m_CpcResponsavelCnpj = new TableAdapterField(FieldsName.CpfResponsavelCnpj, FieldsDescription.CpfResponsavelCnpj, 20);
        private TableAdapterField m_SocioOstensivo = new TableAdapterField(FieldsName.SocioOstensivo, FieldsDescription.SocioOstensivo, DbType.Boolean);
        private TableAdapterField m_DepositarioCreditoDecisaojudicial = new TableAdapterField(FieldsName.DepositarioCreditoDecisaojudicial, FieldsDescription.DepositarioCreditoDecisaojudicial, DbType.Boolean);
        private TableAdapterField m_FundoClubeInvestimento = new TableAdapterField(FieldsName.FundoClubeInvestimento, FieldsDescription.FundoClubeInvestimento, DbType.Boolean);
        private TableAdapterField m_ResidentesExterior = new TableAdapterField(FieldsName.ResidentesExterior, FieldsDescription.ResidentesExterior, DbType.Boolean);
        private TableAdapterField m_PagamentoPlanoSaude = new TableAdapterField(FieldsName.PagamentoPlanoSaude, FieldsDescription.PagamentoPlanoSaude, DbType.Boolean);
        private TableAdapterField m_PagamentoCopa = new TableAdapterField(FieldsName.PagamentoCopa, FieldsDescription.PagamentoCopa, DbType.Boolean);
        private TableAdapterField m_PagamentoOlimpiada = new TableAdapterField(FieldsName.PagamentoOlimpiada, FieldsDescription.PagamentoOlimpiada, DbType.Boolean);
        /// <summary>
        /// SituacaoEspecial also gates the DataEvento getter below.
        /// </summary>
        private TableAdapterField m_SituacaoEspecial = new TableAdapterField(FieldsName.SituacaoEspecial, FieldsDescription.SituacaoEspecial, DbType.Boolean);
        /// <summary>
        /// Stored as DateTime, but read through the nullable DataEvento property only when
        /// SituacaoEspecial is true.
        /// </summary>
        private TableAdapterField m_DataEvento = new TableAdapterField(FieldsName.DataEvento, FieldsDescription.DataEvento, DbType.DateTime);
        private TableAdapterField m_RegistroAns = new TableAdapterField(FieldsName.RegistroAns, FieldsDescription.RegistroAns, 20);
        /// <summary>
        /// Backs IndicadorRegistroANS, which is a string rather than a Boolean flag.
        /// </summary>
        private TableAdapterField m_IndicadorRegistroAns = new TableAdapterField(FieldsName.IndicadorRegistroANS, FieldsDescription.IndicadorRegistroANS, 1);
        private TableAdapterField m_RegistroCnes = new TableAdapterField(FieldsName.RegistroCnes, FieldsDescription.RegistroCnes, 20);
        private TableAdapterField m_NumeroReciboEntrega = new TableAdapterField(FieldsName.NumeroReciboEntrega, FieldsDescription.NumeroReciboEntrega, 20);
        private TableAdapterField m_FiltrarPorNotasDeSaida55e99Autorizadas = new TableAdapterField(FieldsName.FiltrarPorNotasDeSaida55e99Autorizadas, FieldsDescription.FiltrarPorNotasDeSaida55e99Autorizadas, DbType.Boolean);
        private TableAdapterField m_ConsiderarFiliais = new TableAdapterField(FieldsName.ConsiderarFiliais, FieldsDescription.ConsiderarFiliais, DbType.Boolean);
        private TableAdapterField m_FiltrarNotasDeSaidaPorDataDePagamento = new TableAdapterField(FieldsName.FiltrarNotasDeSaidaPorDataDePagamento, FieldsDescription.FiltrarNotasDeSaidaPorDataDePagamento, DbType.Boolean);

        /// <summary>
        /// Both child lists start empty, so they are not null before any select. The constructor
        /// then subscribes to OnAfterSelect so that a select also fills them.
        /// </summary>
        public DmedPeriodo() : base(Definition.TableName, false)
        {
            DmedMovimentos = new List<DmedMovimento>();
            DmedMovimentoCpfs = new List<DmedBeneficiario>();
            OnAfterSelect += new TableAdapterEventHandler(DmedPeriodo_OnAfterSelect);
        }

        /// <summary>
        /// Handles OnAfterSelect. Both loads filter by Id, so they return this period's rows only
        /// when Id already holds the loaded row's key.
        /// </summary>
        private void DmedPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadDmedMovimento();
            LoadDmedMovimentoCpf();
        }

        /// <summary>
        /// Replaces DmedMovimentos with all DmedMovimento rows whose DmedPeriodoId equals Id.
        /// Calling it again reloads the list rather than appending to it.
        /// </summary>
        public void LoadDmedMovimento()
        {
            DmedMovimentos = DBTaxOne.GetAll<DmedMovimento>(new KeyValuePair<string, object>(DmedMovimento.FieldsName.DmedPeriodoId, Id));
        }

        /// <summary>
        /// Same as LoadDmedMovimento, but for DmedBeneficiario rows stored in DmedMovimentoCpfs;
        /// the list is replaced, not extended.
        /// </summary>
        public void LoadDmedMovimentoCpf()
        {
            DmedMovimentoCpfs = DBTaxOne.GetAll<DmedBeneficiario>(new KeyValuePair<string, object>(DmedBeneficiario.FieldsName.DmedPeriodoId, Id));
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name, both lists and the
        /// OnAfterSelect handler are set up before the source period is passed to CopyBy.
        /// </summary>
        public DmedPeriodo(DmedPeriodo periodo) : this()
        {
            CopyBy(periodo);
        }

        /// <summary>
        /// Each property below reads its field with the getter that matches the column's type
        /// (GetInt32, GetDateTime, GetBoolean or GetString) and writes by assigning the field's
        /// Value.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        /// <summary>
        /// DmedStore does not read this value: it uses its own EntidadeId to fetch the
        /// establishment and its own DataInicio to pick the layout.
        /// </summary>
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public DateTime DataInicio { get => m_DataInicio.GetDateTime(); set => m_DataInicio.Value = value; }
        public DateTime DataFim { get => m_DataFim.GetDateTime(); set => m_DataFim.Value = value; }
        /// <summary>
        /// Boolean flags like this one can be turned into "S" or "N" with
        /// DmedExtension.TrueOrFalse.
        /// </summary>
        public bool Retificadora { get => m_Retificadora.GetBoolean(); set => m_Retificadora.Value = value; }
        public string Cpf { get => m_Cpf.GetString(); set => m_Cpf.Value = value; }
        public string Nome { get => m_Nome.GetString(); set => m_Nome.Value = value; }
        public string Ddd { get => m_Ddd.GetString(); set => m_Ddd.Value = value; }
        public string Fone { get => m_Fone.GetString(); set => m_Fone.Value = value; }
        public string Ramal { get => m_Ramal.GetString(); set => m_Ramal.Value = value; }
        public string Fax { get => m_Fax.GetString(); set => m_Fax.Value = value; }
        public string Email { get => m_Email.GetString(); set => m_Email.Value = value; }
        public string Cnpj { get => m_Cnpj.GetString(); set => m_Cnpj.Value = value; }
        public string NomeEmpresa { get => m_NomeEmpresa.GetString(); set => m_NomeEmpresa.Value = value; }
        public int NaturezaId { get => m_NaturezaId.GetInt32(); set => m_NaturezaId.Value = value; }
        public string CpfResponsavelCnpj { get => m_CpcResponsavelCnpj.GetString(); set => m_CpcResponsavelCnpj.Value = value; }
        public bool SocioOstensivo { get => m_SocioOstensivo.GetBoolean(); set => m_SocioOstensivo.Value = value; }
        public bool DepositarioCreditoDecisaojudicial { get => m_DepositarioCreditoDecisaojudicial.GetBoolean(); set => m_DepositarioCreditoDecisaojudicial.Value = value; }
        public bool FundoClubeInvestimento { get => m_FundoClubeInvestimento.GetBoolean(); set => m_FundoClubeInvestimento.Value = value; }
        public bool ResidentesExterior { get => m_ResidentesExterior.GetBoolean(); set => m_ResidentesExterior.Value = value; }
        public bool PagamentoPlanoSaude { get => m_PagamentoPlanoSaude.GetBoolean(); set => m_PagamentoPlanoSaude.Value = value; }
        public bool PagamentoCopa { get => m_PagamentoCopa.GetBoolean(); set => m_PagamentoCopa.Value = value; }
        public bool PagamentoOlimpiada { get => m_PagamentoOlimpiada.GetBoolean(); set => m_PagamentoOlimpiada.Value = value; }
        public bool SituacaoEspecial { get => m_SituacaoEspecial.GetBoolean(); set => m_SituacaoEspecial.Value = value; }
        /// <summary>
        /// Returns null unless SituacaoEspecial is true, even when a date is stored. The setter
        /// always writes, so a date set while the flag is false reappears once it turns true. For
        /// example, DataEvento = 10 May 2019 with SituacaoEspecial false reads null; after
        /// SituacaoEspecial = true it reads 10 May 2019.
        /// </summary>
        public DateTime? DataEvento { get => m_SituacaoEspecial.GetBoolean() ? m_DataEvento?.GetDateTime() : null; set => m_DataEvento.Value = value; }
        public string RegistroAns { get => m_RegistroAns.GetString(); set => m_RegistroAns.Value = value; }
        public string IndicadorRegistroANS { get => m_IndicadorRegistroAns.GetString(); set => m_IndicadorRegistroAns.Value = value; }
        public string RegistroCnes { get => m_RegistroCnes.GetString(); set => m_RegistroCnes.Value = value; }
        public string NumeroReciboEntrega { get => m_NumeroReciboEntrega.GetString(); set => m_NumeroReciboEntrega.Value = value; }
        public bool FiltrarPorNotasDeSaida55e99Autorizadas { get => m_FiltrarPorNotasDeSaida55e99Autorizadas.GetBoolean(); set => m_FiltrarPorNotasDeSaida55e99Autorizadas.Value = value; }
        public bool ConsiderarFiliais { get => m_ConsiderarFiliais.GetBoolean(); set => m_ConsiderarFiliais.Value = value; }
        public bool FiltrarNotasDeSaidaPorDataDePagamento { get => m_FiltrarNotasDeSaidaPorDataDePagamento.GetBoolean(); set => m_FiltrarNotasDeSaidaPorDataDePagamento.Value = value; }
        /// <summary>
        /// These are plain properties with no TableAdapterField, filled by the two load methods or
        /// by direct assignment.
        /// </summary>
        public List<DmedMovimento> DmedMovimentos { get; set; }
        public List<DmedBeneficiario> DmedMovimentoCpfs { get; set; }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DmedPeriodo";
        }

        /// <summary>
        /// Column names, each passed as the first argument of the matching TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFim = "DataFim";
            public static readonly string Retificadora = "Retificadora";
            public static readonly string Cpf = "Cpf";
            public static readonly string Nome = "Nome";
            public static readonly string Ddd = "Ddd";
            public static readonly string Fone = "Fone";
            public static readonly string Ramal = "Ramal";
            public static readonly string Fax = "Fax";
            public static readonly string Email = "Email";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string NomeEmpresa = "NomeEmpresa";
            public static readonly string NaturezaId = "NaturezaId";
            public static readonly string CpfResponsavelCnpj = "CpfResponsavelCnpj";
            public static readonly string SocioOstensivo = "SocioOstensivo";
            public static readonly string DepositarioCreditoDecisaojudicial = "DepositarioCreditoDecisaojudicial";
            public static readonly string FundoClubeInvestimento = "FundoClubeInvestimento";
            public static readonly string ResidentesExterior = "ResidentesExterior";
            public static readonly string PagamentoPlanoSaude = "PagamentoPlanoSaude";
            public static readonly string PagamentoCopa = "PagamentoCopa";
            public static readonly string PagamentoOlimpiada = "PagamentoOlimpiada";
            public static readonly string SituacaoEspecial = "SituacaoEspecial";
            public static readonly string DataEvento = "DataEvento";
            public static readonly string RegistroAns = "RegistroAns";
            public static readonly string IndicadorRegistroANS = "IndicadorRegistroANS";
            public static readonly string RegistroCnes = "RegistroCnes";
            public static readonly string NumeroReciboEntrega = "NumeroReciboEntrega";
            public static readonly string FiltrarPorNotasDeSaida55e99Autorizadas = "FiltrarPorNotasDeSaida55e99Autorizadas";
            public static readonly string ConsiderarFiliais = "ConsiderarFiliais";
            public static readonly string FiltrarNotasDeSaidaPorDataDePagamento = "FiltrarNotasDeSaidaPorDataDePagamento";
        }

        /// <summary>
        /// Labels, each passed as the second argument of the matching TableAdapterField.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicio = "Data Inicial";
            public static readonly string DataFim = "Data Final";
            public static readonly string Retificadora = "Indicador de retificadora";
            public static readonly string Cpf = "Cpf";
            public static readonly string Nome = "Nome";
            public static readonly string Ddd = "Ddd";
            public static readonly string Fone = "Fone";
            public static readonly string Ramal = "Ramal";
            public static readonly string Fax = "Fax";
            public static readonly string Email = "Email";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string NomeEmpresa = "Nome empresarial";
            public static readonly string NaturezaId = "Natureza Declarante";
            public static readonly string CpfResponsavelCnpj = "CPF responsável perante o CNPJ";
            public static readonly string SocioOstensivo = "Sócio Ostensivo";
            public static readonly string DepositarioCreditoDecisaojudicial = "Indicador de depositário de crédito decisão judicial";
            public static readonly string FundoClubeInvestimento = "Indicador  de fundo ou clube de investimento";
            public static readonly string ResidentesExterior = "Indicador de  domiciliados no exterior";
            public static readonly string PagamentoPlanoSaude = "Indicador de plano privado de assistência à saúde";
            public static readonly string PagamentoCopa = "Indicador de pagamentos relacionados à Copa";
            public static readonly string PagamentoOlimpiada = "Indicador de pagamentos relacionados aos Jogos Olímpicos";
            public static readonly string SituacaoEspecial = "Situação Especial";
            public static readonly string DataEvento = "Data Evento";
            public static readonly string RegistroAns = "RegistroAns";
            public static readonly string IndicadorRegistroANS = "Possui ANS";
            public static readonly string RegistroCnes = "RegistroCnes";
            public static readonly string NumeroReciboEntrega = "Número do recibo de entrega";
            public static readonly string FiltrarPorNotasDeSaida55e99Autorizadas = "Filtrar por Notas Fiscais de Saida Modelo 55 Autorizadas";
            public static readonly string ConsiderarFiliais = "Considerar filiais para geração do arquivo";
            public static readonly string FiltrarNotasDeSaidaPorDataDePagamento = "Filtrar notas fiscais de saída por data de pagamento";
        }
    }
}
