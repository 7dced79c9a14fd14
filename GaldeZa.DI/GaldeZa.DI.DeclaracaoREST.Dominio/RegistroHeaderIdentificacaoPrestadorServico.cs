/*
 * Maps a header row of an apuração to the RegistroHeaderIdentificacaoPrestadorServico table and
 * owns two detail lists that it saves and removes along with itself. A RESTApuracao sets
 * RESTApuracaoId on each header and saves it. The header's after-add handler, also attached to
 * after-update, then copies its own ID and RESTApuracaoId into every detail, saves each list and
 * resets their states. Removal cascades only to the details currently in memory, and
 * PreencherRegistrosHeaderIdentificacaoPrestadorServicos is what loads them from storage. The
 * remaining members are typed wrappers over TableAdapterField columns.
 */
#pragma warning disable CS0105

using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.DeclaracaoREST.Infra;
#pragma warning restore CS0105

namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
    public class RegistroHeaderIdentificacaoPrestadorServico : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RegistroHeaderIdentificacaoPrestadorServico";
        }

        /// <summary>
        /// Column names used by the fields and by the detail lookups; Description holds the second
        /// argument each field is built with.
        /// </summary>
        public struct FieldsName 
        {
            public static readonly string ID = "ID";
            public static readonly string RESTApuracaoId = "RESTApuracaoId";
            public static readonly string IdentificadorTipoRegistro = "IdentificadorTipoRegistro";
            public static readonly string InscricaoMunicipalTomador = "InscricaoMunicipalTomador";
            public static readonly string PeriodoReferenciaREST = "PeriodoReferenciaREST";
            public static readonly string IdentificacaoTomador = "IdentificacaoTomador";
            public static readonly string CnpjCpfTomador = "CnpjCpfTomador";
            public static readonly string RestNegativa = "RestNegativa";
            public static readonly string DataGeracaoArquivo = "DataGeracaoArquivo";
            public static readonly string EmailContato = "EmailContato";
            public static readonly string VersaoLayout = "VersaoLayout";
            public static readonly string ContribuinteSubstitutoNomeadoPorDecreto = "ContribuinteSubstitutoNomeadoPorDecreto";
            public static readonly string InscricaoMunicipal = "InscricaoMunicipal";
            public static readonly string MesCompetencia = "MesCompetencia";
            public static readonly string AnoCompetencia = "AnoCompetencia";
            public static readonly string RazaoSocialTomador = "RazaoSocialTomador";
            public static readonly string CodigoServicoContratado = "CodigoServicoContratado";
        }

        public struct Description
        {
            public static readonly string ID = "ID";
            public static readonly string RESTApuracaoId = "RESTApuracaoId";
            public static readonly string IdentificadorTipoRegistro = "Identificador Tipo Registro";
            public static readonly string InscricaoMunicipalTomador = "Inscrição Municipal Tomador";
            public static readonly string PeriodoReferenciaREST = "Periodo Referência REST";
            public static readonly string IdentificacaoTomador = "Identificação Tomador";
            public static readonly string CnpjCpfTomador = "CNPJ/CPF Tomador";
            public static readonly string RestNegativa = "REST Negativa";
            public static readonly string DataGeracaoArquivo = "Data Geração Arquivo";
            public static readonly string EmailContato = "Email Contato";
            public static readonly string VersaoLayout = "Versao Layout";
            public static readonly string ContribuinteSubstitutoNomeadoPorDecreto = "Contribuinte Substituto Nomeado Por Decreto";
            public static readonly string InscricaoMunicipal = "Inscrição Municipal";
            public static readonly string MesCompetencia = "Mês da Competência";
            public static readonly string AnoCompetencia = "Ano da Competência";
            public static readonly string RazaoSocialTomador = "Razão Social Tomador";
            public static readonly string CodigoServicoContratado = "Código Serviço Contratado";
        }

        /// <summary>
        /// Like the parent's key, ID is built with extra size and flag arguments that no other
        /// field here gets.
        /// </summary>
        private TableAdapterField _ID                                                = new TableAdapterField(FieldsName.ID, Description.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _RESTApuracaoId                                    = new TableAdapterField(FieldsName.RESTApuracaoId, Description.RESTApuracaoId, DbType.Int32);
        /// <summary>
        /// Fields read with GetString are built with a number in the DbType position: 1 here, then
        /// 7, 50, 14, 35, 5, 20, 150 and 10 further down.
        /// </summary>
        private TableAdapterField _IdentificadorTipoRegistro                         = new TableAdapterField(FieldsName.IdentificadorTipoRegistro, Description.IdentificadorTipoRegistro, 1);
        private TableAdapterField _InscricaoMunicipalTomador                         = new TableAdapterField(FieldsName.InscricaoMunicipalTomador, Description.InscricaoMunicipalTomador, 7);
        private TableAdapterField _PeriodoReferenciaREST                             = new TableAdapterField(FieldsName.PeriodoReferenciaREST, Description.PeriodoReferenciaREST, DbType.DateTime);
        private TableAdapterField _IdentificacaoTomador                              = new TableAdapterField(FieldsName.IdentificacaoTomador, Description.IdentificacaoTomador, 50);
        private TableAdapterField _CnpjCpfTomador                                    = new TableAdapterField(FieldsName.CnpjCpfTomador, Description.CnpjCpfTomador, 14);
        private TableAdapterField _RestNegativa                                      = new TableAdapterField(FieldsName.RestNegativa, Description.RestNegativa, 1);
        private TableAdapterField _DataGeracaoArquivo                                = new TableAdapterField(FieldsName.DataGeracaoArquivo, Description.DataGeracaoArquivo, DbType.DateTime);
        private TableAdapterField _EmailContato                                      = new TableAdapterField(FieldsName.EmailContato, Description.EmailContato, 35);
        private TableAdapterField _VersaoLayout                                      = new TableAdapterField(FieldsName.VersaoLayout, Description.VersaoLayout, 5);
        private TableAdapterField _ContribuinteSubstitutoNomeadoPorDecreto           = new TableAdapterField(FieldsName.ContribuinteSubstitutoNomeadoPorDecreto, Description.ContribuinteSubstitutoNomeadoPorDecreto, 1);
        private TableAdapterField _InscricaoMunicipal                                = new TableAdapterField(FieldsName.InscricaoMunicipal, Description.InscricaoMunicipal, 20);
        private TableAdapterField _MesCompetencia                                    = new TableAdapterField(FieldsName.MesCompetencia, Description.MesCompetencia, DbType.Int32);
        private TableAdapterField _AnoCompetencia                                    = new TableAdapterField(FieldsName.AnoCompetencia, Description.AnoCompetencia, DbType.Int32);
        private TableAdapterField _RazaoSocialTomador                                = new TableAdapterField(FieldsName.RazaoSocialTomador, Description.RazaoSocialTomador, 150);
        private TableAdapterField _CodigoServicoContratado                           = new TableAdapterField(FieldsName.CodigoServicoContratado, Description.CodigoServicoContratado, 10);

        /// <summary>
        /// Both lists start empty, so saving or removing a header without loaded details touches no
        /// detail rows.
        /// </summary>
        public List<RegistroDetalheServicoTomado> RegistroDetalheServicoTomados { get; set; } = new List<RegistroDetalheServicoTomado>();

        /// <summary>
        /// Filled together with RegistroDetalheServicoTomados by
        /// PreencherRegistrosHeaderIdentificacaoPrestadorServicos, and saved and removed before it
        /// in both handlers.
        /// </summary>
        public List<RegistroDetalheRelacaoServicosTomados> RegistrosDetalheRelacaoServicosTomados { get; set; } = new List<RegistroDetalheRelacaoServicosTomados>();

        /// <summary>
        /// One handler serves both after-add and after-update, so the details are saved on every
        /// save of the header, not only the first.
        /// </summary>
        public RegistroHeaderIdentificacaoPrestadorServico() : base(Definition.TableName)
        {
            OnAfterAdd += RegistroHeaderIdentificacaoPrestadorServico_OnAfterAdd;
            OnAfterUpdate += RegistroHeaderIdentificacaoPrestadorServico_OnAfterAdd;
            OnAfterRemove += RegistroHeaderIdentificacaoPrestadorServico_OnAfterRemove;

        }

        /// <summary>
        /// Runs after the header row is written, when ID is available to stamp on the children.
        /// RESTApuracaoId is copied from this header, so it has to be set before the save;
        /// RESTApuracao's after-save does that before calling SaveLines.
        /// </summary>
        private void RegistroHeaderIdentificacaoPrestadorServico_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            RegistrosDetalheRelacaoServicosTomados.ForEach(c => c.IdRegistroHeaderIdentificacaoPrestadorServico = ID);
            // Relation details keep the apuração key in RESTApuracaoId.
            RegistrosDetalheRelacaoServicosTomados.ForEach(c => c.RESTApuracaoId = RESTApuracaoId);
            SaveLines(RegistrosDetalheRelacaoServicosTomados);
            // Resetting to Original happens only after SaveLines returns; if it throws, the
            // details keep their earlier states.
            RegistrosDetalheRelacaoServicosTomados.ForEach(c => c.StateRecord = eState.Original);

            RegistroDetalheServicoTomados.ForEach(c => c.IdRegistroHeaderIdentificacaoPrestadorServico = ID);
            // Service details store the same apuração key under a different property,
            // RESTNovoLayoutApuracaoId.
            RegistroDetalheServicoTomados.ForEach(c => c.RESTNovoLayoutApuracaoId = RESTApuracaoId);
            SaveLines(RegistroDetalheServicoTomados);
            RegistroDetalheServicoTomados.ForEach(c => c.StateRecord = eState.Original);


        }

        /// <summary>
        /// Removes relation details first, then service details, by calling each item's own Remove.
        /// Rows not loaded into the lists are not touched by this handler.
        /// </summary>
        private void RegistroHeaderIdentificacaoPrestadorServico_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            RegistrosDetalheRelacaoServicosTomados.ForEach(c => c.Remove());
            RegistroDetalheServicoTomados.ForEach(c => c.Remove());
        }

        /// <summary>
        /// this() runs first so the three event handlers are attached before CopyBy copies the
        /// other instance.
        /// </summary>
        public RegistroHeaderIdentificacaoPrestadorServico(RegistroHeaderIdentificacaoPrestadorServico registroHeaderIdentificacaoPrestadorServico) : this()
        {
            CopyBy(registroHeaderIdentificacaoPrestadorServico);
        }

        /// <summary>
        /// Replaces both lists with rows fetched by this header's ID against each detail type's
        /// IdRegistroHeaderIdentificacaoPrestadorServico field. ID must already be loaded, and
        /// RESTApuracao calls this for each header it fetches.
        /// </summary>
        public void PreencherRegistrosHeaderIdentificacaoPrestadorServicos()
        {
            RegistrosDetalheRelacaoServicosTomados = DBTaxOne.GetAll<RegistroDetalheRelacaoServicosTomados>(ID, RegistroDetalheRelacaoServicosTomados.FieldsName.IdRegistroHeaderIdentificacaoPrestadorServico);
            RegistroDetalheServicoTomados = DBTaxOne.GetAll<RegistroDetalheServicoTomado>(ID, RegistroDetalheServicoTomado.FieldsName.IdRegistroHeaderIdentificacaoPrestadorServico);
        }

        /// <summary>
        /// Read by the after-add handler to link the details, and by the load method as the lookup
        /// value.
        /// </summary>
        public int ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }

        /// <summary>
        /// Key of the owning RESTApuracao, copied into both detail lists on every save of this
        /// header.
        /// </summary>
        public int RESTApuracaoId
        {
            get { return _RESTApuracaoId.GetInt32(); }
            set { _RESTApuracaoId.Value = value; }
        }

        /// <summary>
        /// Built with 1, as are RestNegativa and ContribuinteSubstitutoNomeadoPorDecreto.
        /// </summary>
        public string IdentificadorTipoRegistro
        {
            get { return _IdentificadorTipoRegistro.GetString(); }
            set { _IdentificadorTipoRegistro.Value = value; }
        }

        public string InscricaoMunicipalTomador
        {
            get { return _InscricaoMunicipalTomador.GetString(); }
            set { _InscricaoMunicipalTomador.Value = value; }
        }

        /// <summary>
        /// A DateTime column, unlike MesCompetencia and AnoCompetencia, which are separate Int32
        /// columns.
        /// </summary>
        public DateTime PeriodoReferenciaREST
        {
            get { return _PeriodoReferenciaREST.GetDateTime(); }
            set { _PeriodoReferenciaREST.Value = value; }
        }

        public string IdentificacaoTomador
        {
            get { return _IdentificacaoTomador.GetString(); }
            set { _IdentificacaoTomador.Value = value; }
        }

        /// <summary>
        /// Stored as a string column, so leading zeros in the number are kept.
        /// </summary>
        public string CnpjCpfTomador
        {
            get { return _CnpjCpfTomador.GetString(); }
            set { _CnpjCpfTomador.Value = value; }
        }

        public string RestNegativa
        {
            get { return _RestNegativa.GetString(); }
            set { _RestNegativa.Value = value; }
        }

        /// <summary>
        /// A DateTime column set independently of PeriodoReferenciaREST; nothing in this class
        /// derives one from the other.
        /// </summary>
        public DateTime DataGeracaoArquivo
        {
            get { return _DataGeracaoArquivo.GetDateTime(); }
            set { _DataGeracaoArquivo.Value = value; }
        }

        public string EmailContato
        {
            get { return _EmailContato.GetString(); }
            set { _EmailContato.Value = value; }
        }

        public string VersaoLayout
        {
            get { return _VersaoLayout.GetString(); }
            set { _VersaoLayout.Value = value; }
        }

        public string ContribuinteSubstitutoNomeadoPorDecreto
        {
            get { return _ContribuinteSubstitutoNomeadoPorDecreto.GetString(); }
            set { _ContribuinteSubstitutoNomeadoPorDecreto.Value = value; }
        }

        public string InscricaoMunicipal
        {
            get { return _InscricaoMunicipal.GetString(); }
            set { _InscricaoMunicipal.Value = value; }
        }

        /// <summary>
        /// A plain Int32 with no range check here, so any integer, including 0 or 13, is accepted.
        /// </summary>
        public int MesCompetencia
        {
            get { return _MesCompetencia.GetInt32(); }
            set { _MesCompetencia.Value = value; }
        }

        public int AnoCompetencia
        {
            get { return _AnoCompetencia.GetInt32(); }
            set { _AnoCompetencia.Value = value; }
        }

        public string RazaoSocialTomador
        {
            get { return _RazaoSocialTomador.GetString(); }
            set { _RazaoSocialTomador.Value = value; }
        }
        /// <summary>
        /// Last mapped column. A new column needs a FieldsName entry, a Description entry, a
        /// TableAdapterField and a property like this one.
        /// </summary>
        public string CodigoServicoContratado
        {
            get { return _CodigoServicoContratado.GetString(); }
            set { _CodigoServicoContratado.Value = value; }
        }

    }
}
