/*
 * Defines a lookup table of legal-nature entries, each pairing a NaturezaJuridicaEnum value with a
 * description text, stored under the table name held in Definition. The constructor passes that
 * name to the TableAdapterDomain base and subscribes a handler to the base's OnBeforeLoadValues
 * event. When the event is raised, the handler replaces InicialValues with a newly built list of
 * NaturezaJuridica rows, ordered by the numeric code that opens each description. Because the list
 * is built only inside that handler, InicialValues is not filled by this class until the base
 * raises the event on this instance.
 */
using System.Collections.Generic;

using Obberel.DI;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// The generic argument makes NaturezaJuridicaEnum the key type, so each row's ID is an enum
    /// member. The numeric code appears only inside the Description text, and nothing in this class
    /// links it to the enum's underlying value. Changing one therefore does not change the other,
    /// and both must be edited together to keep a row consistent.
    /// </summary>
    public class NaturezaJuridica : TableAdapterDomain<NaturezaJuridicaEnum>
    {
        #region "Estrutura da Tabela para criação automática."
        /// <summary>
        /// Holds table metadata as static members only, so nothing ever constructs this struct. Its
        /// TableName has to be static because the constructor reads it in the base call, where
        /// instance members of this class cannot be used.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Declared static readonly rather than const, so the value is read from this field at
            /// run time. A const would instead be copied into every referencing assembly at compile
            /// time. Changing this string points the class at a different table, and this class
            /// does nothing to carry rows over from the old name.
            /// </summary>
            public static readonly string TableName = "NaturezaJuridicaREINF";
        }

        #endregion

        /// <summary>
        /// Every NaturezaJuridica runs this constructor, including each row object created in the
        /// handler below. Each one therefore carries the same table name and its own subscription
        /// to OnBeforeLoadValues. The base call runs before the body, so the table name is passed
        /// to the base before the handler is attached.
        /// </summary>
        public NaturezaJuridica() : base(Definition.TableName)
        {
            // The subscription is per instance: the handler runs only when this object's event is
            // raised, and it is never detached. If the event is raised more than once, the list is
            // rebuilt each time. The row objects attach handlers too, but those run only if the
            // base raises the event on a row itself.
            OnBeforeLoadValues += NaturezaJuridica_OnBeforeLoadValues;
        }

        /// <summary>
        /// Neither Sender nor e is read, so the result depends only on the fixed entries below. The
        /// handler assigns InicialValues rather than appending to it, so any list set earlier on
        /// this instance is discarded. Each run creates new row objects, and rows from an earlier
        /// list are not reused.
        /// </summary>
        private void NaturezaJuridica_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // The list is typed List<TableAdapter>, so each NaturezaJuridica is stored as that
            // base type, and a reader needs a cast to use NaturezaJuridica members. Rows are
            // sorted by their leading code, for example 101-5 before 102-3, with Nenhum and 000-0
            // first. Gaps in the sequence, such as 109 or 202, have no row. An enum member with no
            // entry here gets no row in InicialValues. The separator after the code varies: most
            // rows use a spaced hyphen, 232-1 to 235-6 use an en dash, and 000-0 and 401-4 to
            // 412-0 use a single space. Splitting descriptions on one separator will not work for
            // every row.
            InicialValues = new List<TableAdapter>() { 
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.Nenhum, Description = "000-0 Nenhum"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderExecutivoFederal, Description = "101-5 - Órgão Público do Poder Executivo Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderExecutivoEstadualDistritoFederal, Description = @"102-3 - Órgão Público do Poder Executivo Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderExecutivoMunicipal, Description = "103-1 - Órgão Público do Poder Executivo Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderLegislativoFederal, Description = "104-0 - Órgão Público do Poder Legislativo Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderLegislativoEstadualDistritoFederal, Description = @"105-8 - Órgão Público do Poder Legislativo Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderLegislativoMunicipal, Description = @"106-6 - Órgão Público do Poder Legislativo Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderJudiciarioFederal, Description = "107-4 - Órgão Público do Poder Judiciário Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoPoderJudiciarioEstadual, Description = @"108-2 - Órgão Público do Poder Judiciário Estadual"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.AutarquiaFederal, Description = "110-4 - Autarquia Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.AutarquiaEstadualDistritoFederal, Description = @"111-2 - Autarquia Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.AutarquiaMunicipal, Description = @"112-0 - Autarquia Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoPublicaDireitoPublicoFederal, Description = @"113-9 - Fundação Pública de Direito Público Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoPublicaDireitoPublicoEstadualDistritoFederal, Description = @"114-7 - Fundação Pública de Direito Público Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoPublicaDireitoPublicoMunicipal, Description = @"115-5 - Fundação Pública de Direito Público Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoAutonomoFederal, Description = @"116-3 - Órgão Público Autônomo Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoAutonomoEstadualDistritoFederal, Description = @"117-1 - Órgão Público Autônomo Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoPublicoAutonomoMunicipal, Description = @"118-0 - Órgão Público Autônomo Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ComissaoPolinacional, Description = @"119-8 - Comissão Polinacional"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ConsorcioPublicoDireitoPublicoAssociacaoPublica, Description = @"121-0 - Consórcio Público de Direito Público (Associação Pública)"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ConsorcioPublicoDireitoPrivado, Description = @"122-8 - Consórcio Público de Direito Privado"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EstadoDistritoFederal, Description = @"123-6 - Estado ou Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.Municipio, Description = @"124-4 - Município"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoPublicaDireitoPrivadoFederal, Description = @"125-2 - Fundação Pública de Direito Privado Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoPublicaDireitoPrivadoEstadualDistritoFederal, Description = @"126-0 - Fundação Pública de Direito Privado Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoPublicadeDireitoPrivadoMunicipal, Description = @"127-9 - Fundação Pública de Direito Privado Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundoPublicoAdministracaoIndiretaFederal, Description = @"128-7 - Fundo Público da Administração Indireta Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundoPublicoAdministracaoIndiretaEstadualDistritoFederal, Description = @"129-5 - Fundo Público da Administração Indireta Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundoPublicoAdministracaoIndiretaMunicipal, Description = @"130-9 - Fundo Público da Administração Indireta Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundoPublicoAdministracaoDiretaFederal, Description = @"131-7 - Fundo Público da Administração Direta Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundoPublicoAdministracaoDiretaEstadualDistritoFederal, Description = @"132-5 - Fundo Público da Administração Direta Estadual ou do Distrito Federal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundoPublicoAdministracaoDiretaMunicipal, Description = @"133-3 - Fundo Público da Administração Direta Municipal"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.Uniao, Description = @"134-1 - União "},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresaPublica, Description = @"201-1 - Empresa Pública"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeEconomiaMista, Description = @"203-8 - Sociedade de Economia Mista"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeAnonimaAberta, Description = @"204-6 - Sociedade Anônima Aberta"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeAnonimaFechada, Description = @"205-4 - Sociedade Anônima Fechada"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeEmpresariaLimitada, Description = @"206-2 - Sociedade Empresária Limitada"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeEmpresariaNomeColetivo, Description = @"207-0 - Sociedade Empresária em Nome Coletivo"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeEmpresariaComanditaSimples, Description = @"208-9 - Sociedade Empresária em Comandita Simples"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeEmpresariaComanditaAcoes, Description = @"209-7 - Sociedade Empresária em Comandita por Ações"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeContaParticipacao, Description = @"212-7 - Sociedade em Conta de Participação"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresarioIndividual, Description = @"213-5 - Empresário (Individual)"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.Cooperativa, Description = @"214-3 - Cooperativa"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ConsorcioSociedades, Description = @"215-1 - Consórcio de Sociedades"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.GrupoSociedades, Description = @"216-0 - Grupo de Sociedades"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EstabelecimentoBrasilSociedadeEstrangeira, Description = @"217-8 - Estabelecimento, no Brasil, de Sociedade Estrangeira"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EstabelecimentoBrasilEmpresaBinacionalArgentinoBrasileira, Description = @"219-4 - Estabelecimento, no Brasil, de Empresa Binacional Argentino-Brasileira"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresaDomiciliadaExterior, Description = @"221-6 - Empresa Domiciliada no Exterior"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ClubeFundoInvestimento, Description = @"222-4 - Clube/Fundo de Investimento"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeSimplesPura, Description = @"223-2 - Sociedade Simples Pura"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeSimplesLimitada, Description = @"224-0 - Sociedade Simples Limitada"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeSimplesemNomeColetivo, Description = @"225-9 - Sociedade Simples em Nome Coletivo"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeSimplesemComanditaSimples, Description = @"226-7 - Sociedade Simples em Comandita Simples"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresaBinacional, Description = @"227-5 - Empresa Binacional"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ConsorcioEmpregadores, Description = @"228-3 - Consórcio de Empregadores"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ConsorcioSimples, Description = @"229-1 - Consórcio Simples"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresaIndividualResponsabilidadeLimitadaNaturezaEmpresaria, Description = @"230-5 - Empresa Individual de Responsabilidade Limitada (de Natureza Empresária)"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresaIndividualResponsabilidadeLimitadaNaturezaSimples, Description = @"231-3 - Empresa Individual de Responsabilidade Limitada (de Natureza Simples)"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SociedadeUnipessoalAdvogados, Description = @"232-1 – Sociedade Unipessoal de Advogados"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.CooperativasConsumo, Description = @"233-0 – Cooperativas de Consumo"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresaSimplesInovacaoInovaSimples, Description = @"234-8 – Empresa Simples de Inovação - Inova Simples"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.InvestidorNaoResidente, Description = @"235-6 – Investidor Não Residente"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ServicoNotarialRegistralCartorio, Description = @"303-4 - Serviço Notarial e Registral (Cartório)"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoPrivada, Description = @"306-9 - Fundação Privada"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ServicoSocialAutonomo, Description = @"307-7 - Serviço Social Autônomo"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.CondominioEdilicio, Description = @"308-5 - Condomínio Edilício"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ComissaoConciliacaoPrevia, Description = @"310-7 - Comissão de Conciliação Prévia"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EntidadeMediacaoArbitragem, Description = @"311-5 - Entidade de Mediação e Arbitragem"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EntidadeSindical, Description = @"313-1 - Entidade Sindical"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EstabelecimentoBrasilFundacaoAssociacaoEstrangeiras, Description = @"320-4 - Estabelecimento, no Brasil, de Fundação ou Associação Estrangeiras"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundacaoAssociacaoDomiciliadaExterior, Description = @"321-2 - Fundação ou Associação Domiciliada no Exterior"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrganizacaoReligiosa, Description = @"322-0 - Organização Religiosa"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ComunidadeIndigena, Description = @"323-9 - Comunidade Indígena"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FundoPrivado, Description = @"324-7 - Fundo Privado"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoDirecaoNacionalPartidoPolitico, Description = @"325-5 - Órgão de Direção Nacional de Partido Político"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoDirecaoRegionalPartidoPolitico, Description = @"326-3 - Órgão de Direção Regional de Partido Político"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrgaoDirecaoLocalPartidoPolitico, Description = @"327-1 - Órgão de Direção Local de Partido Político"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ComiteFinanceiroPartidoPolitico, Description = @"328-0 - Comitê Financeiro de Partido Político"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.FrentePlebiscitariaReferendaria, Description = @"329-8 - Frente Plebiscitária ou Referendária"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrganizacaoSocialOS, Description = @"330-1 - Organização Social (OS)"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.DemaisCondominios, Description = @"331-0 - Demais Condomínios"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.PlanoBeneficiosPrevidenciaComplementarFechada, Description = @"332-8 - Plano de Benefícios de Previdência Complementar Fechada"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.AssociacaoPrivada, Description = @"399-9 - Associação Privada"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.EmpresaIndividualImobiliaria, Description = @"401-4 Empresa Individual Imobiliária"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.SeguradoEspecial, Description = @"402-2 Segurado Especial"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ContribuinteIndividual, Description = @"408-1 Contribuinte individual"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.CandidatoCargoPoliticoEletivo, Description = @"409-0 Candidato a Cargo Político Eletivo"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.Leiloeiro, Description = @"411-1 Leiloeiro"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.ProdutorRural, Description = @"412-0 Produtor Rural (Pessoa Física)"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OrganizacaoInternacional, Description = @"501-0 - Organização Internacional"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.RepresentacaoDiplomaticaEstrangeira, Description = @"502-9 - Representação Diplomática Estrangeira"},
            new NaturezaJuridica{ID=NaturezaJuridicaEnum.OutrasInstituicoesExtraterritoriais, Description = @"503-7 - Outras Instituições Extraterritoriais"}  };
        }
    }
}
