/*
 * Holds the validation, removal guards and child-list loading for an Entidade record, along with
 * typed wrappers over its parameter fields. FillLines loads each child collection by the entity
 * ID. ValidField then checks the entity's own fields and those collections, and hands the SCP
 * rules to ValidateSCPs and SociosDuplicados, so the lists must be loaded or assigned before
 * validation runs. ValidateConstraintRemove reloads the lists itself and refuses removal while
 * apuração periods, tax substitutes, virtual state registrations, Process rows or an ostensive SCP
 * link refer to the entity. Each rule failure is raised as a plain Exception with a Portuguese
 * message, and the first failing check stops the rest.
 */
namespace GaldeZa.DI.Entidades
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Obberel.DI;
    using GaldeZa.DI.Apuracao;
    using GaldeZa.DI.Impostos;
    using GaldeZa.DI.Nfse.NFST;
    using GaldeZa.DI.PisCofins.Settings;
    using GaldeZa.DI.TransNotificationValidation;

    #endregion

    public partial class Entidade : TableAdapter
    {
        #region Propriedades

        /// <summary>
        /// Each parameter property in this region forwards to a backing field object with the same
        /// name and an m_ prefix. The getter reads the field through a typed accessor (GetBool,
        /// GetBoolean, GetString, GetInt32 or GetDecimal), and the setter stores the value in the
        /// field's Value, so the property holds no state of its own.
        /// </summary>
        public bool LevarRegistroG130DosComponentesDeCompetenciasAnteriores
        {
            get
            {
                return m_LevarRegistroG130DosComponentesDeCompetenciasAnteriores.GetBool();
            }
            set
            {
                m_LevarRegistroG130DosComponentesDeCompetenciasAnteriores.Value = value;
            }
        }

        public bool ConsiderarDocumentosOutrosImpostosR4010eR4020
        {
            get
            {
                return m_ConsiderarDocumentosOutrosImpostosR4010eR4020.GetBool();
            }
            set
            {
                m_ConsiderarDocumentosOutrosImpostosR4010eR4020.Value = value;
            }
        }

        public bool ConsiderarDevolucoesParaOEventoR2055
        {
            get
            {
                return m_ConsiderarDevolucoesParaOEventoR2055.GetBool();
            }
            set
            {
                m_ConsiderarDevolucoesParaOEventoR2055.Value = value;
            }
        }

        public bool ConsiderarCodigosPlanoDeContasSegmentadosECFECD
        {
            get
            {
                return m_ConsiderarCodigosPlanoDeContasSegmentadosECFECD.GetBool();
            }
            set
            {
                m_ConsiderarCodigosPlanoDeContasSegmentadosECFECD.Value = value;
            }
        }

        public bool AutomatizarPreenchimentoBeneficiarioSCP
        {
            get
            {
                return m_AutomatizarPreenchimentoBeneficiarioSCP.GetBool();
            }
            set
            {
                m_AutomatizarPreenchimentoBeneficiarioSCP.Value = value;
            }
        }

        public bool ConsiderarNaLCDPROsAdiantamentosConformeDataDoPagamento
        {
            get
            {
                return m_ConsiderarNaLCDPROsAdiantamentosConformeDataDoPagamento.GetBool();
            }
            set
            {
                m_ConsiderarNaLCDPROsAdiantamentosConformeDataDoPagamento.Value = value;
            }
        }

        public bool ValoresOutrasRelatorioP8
        {
            get
            {
                return m_ValoresOutrasRelatorioP8.GetBool();
            }
            set
            {
                m_ValoresOutrasRelatorioP8.Value = value;
            }
        }

        public bool ConsiderarCampoAgrupadorE115
        {
            get
            {
                return m_ConsiderarCampoAgrupadorE115.GetBool();
            }
            set
            {
                m_ConsiderarCampoAgrupadorE115.Value = value;
            }
        }

        public string AgrupadorE115UserField
        {
            get
            {
                return m_AgrupadorE115UserField.GetString();
            }
            set
            {
                m_AgrupadorE115UserField.Value = value;
            }
        }

        public bool LevarBaseDIFALConformeCalculoParaAjusteDebitoSP
        {
            get
            {
                return m_LevarBaseDIFALConformeCalculoParaAjusteDebitoSP.GetBool();
            }
            set
            {
                m_LevarBaseDIFALConformeCalculoParaAjusteDebitoSP.Value = value;
            }
        }

        public bool InformarEmbasamentoDescricaoRegistroC197
        {
            get
            {
                return m_InformarEmbasamentoDescricaoRegistroC197.GetBool();
            }
            set
            {
                m_InformarEmbasamentoDescricaoRegistroC197.Value = value;
            }
        }

        public bool HabilitarDetalhamentoPorEntidade
        {
            get
            {
                return m_HabilitarDetalhamentoPorEntidade.GetBool();
            }
            set
            {
                m_HabilitarDetalhamentoPorEntidade.Value = value;
            }
        }

        public bool ConsiderarCstClassTribDoSap
        {
            get
            {
                return m_ConsiderarCstClassTribDoSap.GetBool();
            }
            set
            {
                m_ConsiderarCstClassTribDoSap.Value = value;
            }
        }

        /// <summary>
        /// Integer form of the NFCOM generation rule. It shares m_GeracaoRegistrosNFCOM with
        /// GeracaoRegistrosNFCOMEnum, so writing either property changes what both return.
        /// </summary>
        public int GeracaoRegistrosNFCOM
        {
            get
            {
                return m_GeracaoRegistrosNFCOM.GetInt32();
            }
            set
            {
                m_GeracaoRegistrosNFCOM.Value = value;
            }
        }

        /// <summary>
        /// The getter reads through GeracaoRegistrosNFCOM and casts the integer to the enum. A
        /// stored 2 comes back as the member whose value is 2, and a C# enum cast also accepts an
        /// integer that matches no member without raising an error.
        /// </summary>
        public RegraGeracaoRegistrosNFCOMEnum GeracaoRegistrosNFCOMEnum
        {
            get
            {
                return (RegraGeracaoRegistrosNFCOMEnum)GeracaoRegistrosNFCOM;
            }
            set
            {
                // The setter writes the enum value itself into the shared field instead of going
                // through the integer property.
                m_GeracaoRegistrosNFCOM.Value = value;
            }
        }

        public bool EscriturarNFeCfop251NoC100
        {
            get
            {
                return m_EscriturarNFeCfop251NoC100.GetBool();
            }
            set
            {
                m_EscriturarNFeCfop251NoC100.Value = value;
            }
        }

        public bool ReinfContribuinteAtivo
        {
            get
            {
                return m_ReinfContribuinteAtivo.GetBool();
            }
            set
            {
                m_ReinfContribuinteAtivo.Value = value;
            }
        }

        public bool ConcatenarCodigoDoPNComIE
        {
            get
            {
                return m_ConcatenarCodigoDoPNComIE.GetBool();
            }
            set
            {
                m_ConcatenarCodigoDoPNComIE.Value = value;
            }
        }

        public bool AplicarCreditoPresumidoPRODEPE
        {
            get
            {
                return m_AplicarCreditoPresumidoPRODEPE.GetBool();
            }
            set
            {
                m_AplicarCreditoPresumidoPRODEPE.Value = value;
            }
        }

        public decimal Aliquota1960
        {
            get
            {
                return m_Aliquota1960.GetDecimal();
            }
            set
            {
                m_Aliquota1960.Value = value;
            }
        }

        public bool ProdutorRuralRegistro0150UsarCampoUsuario
        {
            get
            {
                return m_ProdutorRuralRegistro0150UsarCampoUsuario.GetBool();
            }
            set
            {
                m_ProdutorRuralRegistro0150UsarCampoUsuario.Value = value;
            }
        }

        public string CampoUsuarioCpfProdutorRural
        {
            get
            {
                return m_CampoUsuarioCpfProdutorRural.GetString();
            }
            set
            {
                m_CampoUsuarioCpfProdutorRural.Value = value;
            }
        }

        public bool ValorIcmsIsentoDeduzidoC170
        {
            get
            {
                return m_ValorIcmsIsentoDeduzidoC170.GetBool();
            }
            set
            {
                m_ValorIcmsIsentoDeduzidoC170.Value = value;
            }
        }

        public bool NaoInformarIcmsIsentoC170
        {
            get
            {
                return m_NaoInformarIcmsIsentoC170.GetBool();
            }
            set
            {
                m_NaoInformarIcmsIsentoC170.Value = value;
            }
        }

        public bool DestacarBaseEIcmsNaDevolucaoDeVenda
        {
            get
            {
                return m_DestacarBaseEIcmsNaDevolucaoDeVenda.GetBool();
            }
            set
            {
                m_DestacarBaseEIcmsNaDevolucaoDeVenda.Value = value;
            }
        }

        public bool ConsiderarFormaDescentralizadaParaEventosR4000
        {
            get
            {
                return m_ConsiderarFormaDescentralizadaParaEventosR4000.GetBool();
            }
            set
            {
                m_ConsiderarFormaDescentralizadaParaEventosR4000.Value = value;
            }
        }

        public bool ValidarDadosDeExportacao
        {
            get
            {
                return m_ValidarDadosDeExportacao.GetBool();
            }
            set
            {
                m_ValidarDadosDeExportacao.Value = value;
            }
        }

        public bool UtilizarProcedureCustomizadaK200
        {
            get
            {
                return m_UtilizarProcedureCustomizadaK200.GetBoolean();
            }
            set
            {
                m_UtilizarProcedureCustomizadaK200.Value = value;
            }
        }

        public bool NaoDestacarICMSSemBaseTributada
        {
            get
            {
                return m_NaoDestacarICMSSemBaseTributada.GetBool();
            }
            set
            {
                m_NaoDestacarICMSSemBaseTributada.Value = value;
            }
        }

        public bool ConsiderarEstornoMovProducaoBlocoK
        {
            get
            {
                return m_ConsiderarEstornoMovProducaoBlocoK.GetBoolean();
            }
            set
            {
                m_ConsiderarEstornoMovProducaoBlocoK.Value = value;
            }
        }

        public bool NaoLevarImpostoSenarGilratInss
        {
            get
            {
                return m_NaoLevarImpostoSenarGilratInss.GetBoolean();
            }
            set
            {
                m_NaoLevarImpostoSenarGilratInss.Value = value;
            }
        }

        public bool GerarK220
        {
            get
            {
                return m_GerarK220.GetBool();
            }
            set
            {
                m_GerarK220.Value = value;
            }
        }

        public bool ConsiderarProjetoNaLinhaDoItem
        {
            get
            {
                return m_ConsiderarProjetoNaLinhaDoItem.GetBool();
            }
            set
            {
                m_ConsiderarProjetoNaLinhaDoItem.Value = value;
            }
        }

        public bool ConsiderarBlocoK250Customizado
        {
            get
            {
                return m_ConsiderarBlocoK250Customizado.GetBool();
            }
            set
            {
                m_ConsiderarBlocoK250Customizado.Value = value;
            }
        }

        public bool NaoConsiderarNotasDebitoCredtioC100
        {
            get
            {
                return m_NaoConsiderarNotasDebitoCredtioC100.GetBool();
            }
            set
            {
                m_NaoConsiderarNotasDebitoCredtioC100.Value = value;
            }
        }

        /// <summary>
        /// Three independent consolidating-entity IDs, one for each property, each stored in its
        /// own backing field.
        /// </summary>
        public int MatrizConsolidadoraFiscal
        {
            get
            {
                return m_MatrizConsolidadoraFiscal.GetInt32();
            }
            set
            {
                m_MatrizConsolidadoraFiscal.Value = value;
            }
        }

        public int MatrizConsolidadoraContrib
        {
            get
            {
                return m_MatrizConsolidadoraContrib.GetInt32();
            }
            set
            {
                m_MatrizConsolidadoraContrib.Value = value;
            }
        }

        public int MatrizConsolidadoraContabil
        {
            get
            {
                return m_MatrizConsolidadoraContabil.GetInt32();
            }
            set
            {
                m_MatrizConsolidadoraContabil.Value = value;
            }
        }

        public bool ObterDIMOBProcedurePersonalizada
        {
            get
            {
                return m_ObterDIMOBProcedurePersonalizada.GetBool();
            }
            set
            {
                m_ObterDIMOBProcedurePersonalizada.Value = value;
            }
        }

        public bool ConsiderarListaPrecoH010
        {
            get
            {
                return m_ConsiderarListaPrecoH010.GetBoolean();
            }
            set
            {
                m_ConsiderarListaPrecoH010.Value = value;
            }
        }

        public int IdListaPrecoH010
        {
            get
            {
                return m_IdListaPrecoH010.GetInt32();
            }
            set
            {
                m_IdListaPrecoH010.Value = value;
            }
        }

        /// <summary>
        /// ValidField, ValidateSCPs and SociosDuplicados run LINQ over these lists with no null
        /// checks. Unless FillLines or a caller has assigned them, a null list makes validation
        /// throw ArgumentNullException instead of a rule message.
        /// </summary>
        public List<EntidadeResponsavel> Responsaveis { get; set; }

        public List<SociedadeEmContaDeParticipacao> SociedadesEmContaDeParticipacao { get; set; }

        public List<EntidadeSubstitutoTributario> SubstitutoTributarios { get; set; }

        public List<EntidadeInscricaoEstadualVirtual> InscricoesEstaduaisVirtuais { get; set; }

        public List<EntidadeCategoriaImposto> CategoriaImpostos { get; set; }

        public List<EntidadeComplementoImposto> ComplementoImpostos { get; set; }

        public List<QueryValidationIgnore> QueryValidationIgnoreList { get; set; }

        public List<UtilizacaoProcesso> UtilizacaoProcessoList { get; set; }

        public List<EntidadeCertificado> Certificados { get; set; }

        public List<MunicipioEntidade> MunicipiosEntidade { get; set; }

        public List<EntidadeInscricaoSimplificada> InscricaoSimplificada { get; set; }

        public bool EntregaEfdContribuicoes { get; set; }

        #endregion

        #region Validação e Exclusão

        /// <summary>
        /// Checks the entity's own fields and then its loaded child lists in a fixed order. It
        /// throws at the first rule that fails, so later rules are not checked, and returning
        /// normally means every check passed.
        /// </summary>
        private void ValidField()
        {
            // Zero is treated as an unset code. Only zero is rejected here, so negative IDs pass
            // this check.
            if (ID == 0)
            {
                throw new Exception("Valor inválido para o Código da Entidade");
            }

            // Only having both documents is rejected. An entity with neither CPF nor CNPJ passes
            // this check.
            if (!string.IsNullOrEmpty(CNPJ) && !string.IsNullOrEmpty(CPF))
            {
                throw new Exception("Informe apenas o CPF ou CNPJ");
            }

            if (string.IsNullOrEmpty(RazaoSocial))
            {
                throw new Exception("A Razão Social da Entidade não pode estar em branco");
            }

            if (string.IsNullOrEmpty(DataCadastro.ToString(CultureInfo.InvariantCulture)))
            {
                throw new Exception("A Data do Cadastro não pode ficar em branco");
            }

            if (string.IsNullOrEmpty(Pais))
            {
                throw new Exception("O País não pode ficar em branco");
            }

            // UF may be empty only when CadastroPorAssistente is true. Otherwise a missing UF
            // stops validation here, before the company database is checked.
            if (string.IsNullOrEmpty(UF) && !CadastroPorAssistente)
            {
                throw new Exception("O Unidade Federativa não pode ficar em branco");
            }

            if (string.IsNullOrEmpty(CompanyDb))
            {
                throw new Exception("O campo Empresa não pode ficar em branco");
            }

            // Rows in the Deleted state are left out, so removing one row and adding another for
            // the same UF in one edit is accepted. For example, two live rows for "SP" throw,
            // while one live row and one Deleted row for "SP" pass. LINQ GroupBy also puts null
            // keys in one group, so two live rows without a UF count as duplicates.
            if (SubstitutoTributarios
                    .Where(c => c.StateRecord != eState.Deleted)
                    .GroupBy(c => c.UF)
                    .Any(c => c.Count() > 1))
            {
                throw new Exception("Não pode haver substitudo tributário duplicado");
            }

            if (InscricoesEstaduaisVirtuais
                .Where(c => c.StateRecord != eState.Deleted)
                .GroupBy(c => c.UF)
                .Any(c => c.Count() > 1))
            {
                throw new Exception("Não pode haver inscrições virtuais duplicadas");
            }
            // The same duplicate rule applies to company responsibles, keyed on the Responsavel
            // value, with Deleted rows ignored.
            if (Responsaveis
                .Where(c => c.StateRecord != eState.Deleted)
                .GroupBy(c => c.Responsavel)
                .Any(c => c.Count() > 1))
            {
                throw new Exception("Não pode haver responsáveis de empresa duplicados");
            }

            // The SCP checks run here, after the simpler duplicate checks and before the
            // tax-category rules. An SCP error is therefore reported before any category error.
            ValidateSCPs();

            // The anonymous-type key compares all three IDs by value. Rows (entity 1, category 10,
            // tax type 2) and (1, 10, 2) collide, while (1, 10, 2) and (1, 11, 2) do not.
            if (CategoriaImpostos
                 .Where(c => (int)c.StateRecord != (int)eState.Deleted)
                 .GroupBy(c => new { c.EntidadeId, c.CategoriaImpostoId, c.TipoImpostoId })
                 .Any(c => c.Count() > 1))
            {
                throw new Exception("Não pode haver categorias de impostos duplicadas");
            }

            // ICMS, PIS and COFINS each need at least one live row with a non-zero
            // CategoriaImpostoId, and a row whose category ID is 0 counts as unlinked. An empty
            // list fails on ICMS first, because the three checks run in this order.
            if (!CategoriaImpostos
                    .Any(c => c.TipoImpostoEnum == TipoImpostoEnum.Icms
                        && c.CategoriaImpostoId != 0
                        && c.StateRecord != eState.Deleted))
            {
                throw new Exception("ICMS não vinculado!");
            }
            if (!CategoriaImpostos
                    .Any(c => c.TipoImpostoEnum == TipoImpostoEnum.Pis
                        && c.CategoriaImpostoId != 0
                        && c.StateRecord != eState.Deleted))
            {
                throw new Exception("PIS não vinculado!");
            }
            if (!CategoriaImpostos
                    .Any(c => c.TipoImpostoEnum == TipoImpostoEnum.Cofins
                        && c.CategoriaImpostoId != 0
                        && c.StateRecord != eState.Deleted))
            {
                throw new Exception("COFINS não vinculado!");
            }

            // The five ECF download settings are required only while automatic download is on, and
            // they are checked in the order shown. With it off they may all stay empty.
            if (UsarDownloadAutomaticoEcf)
            {
                if (string.IsNullOrEmpty(CodigoEmpresaEcf))
                {
                    throw new Exception("Código da Empresa para download de ECF deve ser informado!");
                }

                if (string.IsNullOrEmpty(UsuarioEcf))
                {
                    throw new Exception("Usuário para download de ECF deve ser informado!");
                }

                if (string.IsNullOrEmpty(SenhaEcf))
                {
                    throw new Exception("Senha para download de ECF deve ser informada!");
                }

                if (string.IsNullOrEmpty(SituacaoEcf))
                {
                    throw new Exception("Situação para download de ECF deve ser informado!");
                }

                if (string.IsNullOrEmpty(CaminhoDownloadEcf))
                {
                    throw new Exception("Diretório para download de ECF deve ser informado!");
                }
            }

        }

        /// <summary>
        /// Checks each live SCP row against its linked entity. A row whose GetEntidade returns null
        /// skips the three entity checks but still takes part in the duplicate check after the
        /// loop.
        /// </summary>
        private void ValidateSCPs()
        {
            foreach (var item in SociedadesEmContaDeParticipacao
                .Where(c => c.StateRecord != eState.Deleted))
            {
                var entidadeSCP = item.GetEntidade();

                if (entidadeSCP != null)
                {
                    // Rejects a row whose linked entity is this entity itself. Because FillLines
                    // loads these rows by EntidadeOstensiva, that would make the entity its own
                    // ostensive partner.
                    if (entidadeSCP.ID == this.ID)
                    {
                        throw new Exception("Uma entidade não pode ser ostensiva de si própria!");
                    }
                    // The linked entity must have its PIS/COFINS nature set to
                    // SociedadeEmContaDeParticipacao. Any other nature stops validation, and the
                    // message names the entity by RazaoSocial.
                    if (entidadeSCP.IndicadorNaturezaEnum != NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
                    {
                        throw new Exception("A entidade " + entidadeSCP.RazaoSocial + " não pode ser viculada como SCP!");
                    }
                    // The row's own ExisteScpEmOutraEntidade lookup decides this case, and a true
                    // result rejects the link with the other-entity message.
                    if (item.ExisteScpEmOutraEntidade())
                    {
                        throw new Exception("A entidade " + entidadeSCP.RazaoSocial + " já está viculada como SCP por outra entidade!");
                    }
                }
            }

            // The duplicate check runs only after every row has passed the per-row checks, so a
            // row-level error is reported before a duplicate.
            if (this.SociosDuplicados())
            {
                throw new Exception("Não é possível inserir uma Sociedade em Conta de Participação (SCP) duplicada");
            }
        }

        /// <summary>
        /// Groups the live SCP rows by their Entidade value and reports true if any group has more
        /// than one row. For example, two live rows pointing to entity 42 return true, while one
        /// live row and one Deleted row for 42 return false.
        /// </summary>
        private bool SociosDuplicados()
        {
            return SociedadesEmContaDeParticipacao
                 .Where(c => (int)c.StateRecord != (int)eState.Deleted)
                 .GroupBy(x => x.Entidade)
                 .Where(g => g.Count() > 1)
                 .Any();
        }
        

        /// <summary>
        /// Throws when any dependent record still refers to this entity. FillLines runs first so
        /// the two list counts below reflect database rows rather than in-memory edits, and any
        /// unsaved changes to the lists are discarded by that reload.
        /// </summary>
        private void ValidateConstraintRemove()
        {
            FillLines();

            // These objects mainly supply TableName for the error messages. Only tblParams is also
            // queried, through GetByEntity.
            var tblParams = DBTaxOne.CreateObject<ApuracaoPeriodo>();
            var tblSubstitutoTributarios = DBTaxOne.CreateObject<EntidadeSubstitutoTributario>();
            var tblInscricoesEstaduaisVirtuais = DBTaxOne.CreateObject<EntidadeInscricaoEstadualVirtual>();

            // Both lookups run before any condition is tested, so they hit the database even when
            // an earlier check is going to block removal.
            var dataDbInvOne = GetDataDbInvOneProcessFromEntity(ID);
            var entidadeOstensiva = GetEntidadeOstensiva();

            if (tblParams.GetByEntity(ID).Count > 0)
            {
                throw new Exception("A Entidade não pode ser excluída, pois está relacionada com a tabela " + tblParams.TableName);
            }
            if (SubstitutoTributarios.Count > 0)
            {
                throw new Exception("A Entidade não pode ser excluída, pois está relacionada com a tabela " + tblSubstitutoTributarios.TableName);
            }
            if (InscricoesEstaduaisVirtuais.Count > 0)
            {
                throw new Exception("A Entidade não pode ser excluída, pois está relacionada com a tabela " + tblInscricoesEstaduaisVirtuais.TableName);
            }
            // GetDataDbInvOneProcessFromEntity returns 0 when its query fails, so a failed query
            // does not block removal at this step.
            if (dataDbInvOne > 0)
            {
                throw new Exception("A Entidade não pode ser excluída, pois está relacionada com a tabela DBInvOne..Process");
            }
            // Removal is blocked whenever the entity loaded through GetEntidadeOstensiva has a
            // positive ID. The message names that entity by RazaoSocial.
            if (entidadeOstensiva.ID > 0)
            {
                throw new Exception("A Entidade não pode ser excluída, pois está vinculada como SCP pela entidade " + entidadeOstensiva.RazaoSocial);
            }

        }

        /// <summary>
        /// Finds the SCP row whose Entidade key is this entity and loads the entity named in that
        /// row's EntidadeOstensiva. The method returns whatever GetByKey leaves on the new
        /// instance, and ValidateConstraintRemove reads only its ID and RazaoSocial.
        /// </summary>
        private Entidade GetEntidadeOstensiva()
        {
            var scp = DBTaxOne.CreateObject<SociedadeEmContaDeParticipacao>();
            scp.Entidade = this.ID;
            scp.GetByKey();

            var entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = scp.EntidadeOstensiva;
            entidade.GetByKey();

            return entidade;
        }
        #endregion

        /// <summary>
        /// Builds a query over Entidade with a single filter. If the file's entity is the
        /// consolidating entity itself, the query matches every entity whose MatrizConsolidadora
        /// equals it; otherwise it matches only that entity's ID. For example, (5, 5) filters
        /// MatrizConsolidadora = 5, while (7, 5) filters ID = 7.
        /// </summary>
        public TableQuery ObterQueryParamMatrizOuFilial(int entidadeIdArquivo, int matrizConsolidadoraIdArquivo)
        {
            TableQuery query = new TableQuery(DBTaxOne.CreateObject<Entidade>(), false);
            bool condition = entidadeIdArquivo == matrizConsolidadoraIdArquivo;

            query.Where.Add(condition ? new QueryParam(
                m_MatrizConsolidadora, matrizConsolidadoraIdArquivo) : new QueryParam(m_ID, entidadeIdArquivo));

            return query;
        }

        /// <summary>
        /// Counts the rows in the Process table of the DBInvOne database whose CompanyId equals the
        /// given entity ID. The integer parameter is written straight into the SQL text, and any
        /// exception from the connection or the query is swallowed and returned as 0.
        /// </summary>
        private int GetDataDbInvOneProcessFromEntity(int pEntityId)
        {
            try
            {
                string sqlCommand = $"select Count(CompanyID) FROM [DBInvOne].[dbo].[Process] WHERE [CompanyId] = {pEntityId}";

                return Connection.Instance.SqlExecuteScalar<int>(sqlCommand, null);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reloads every child list from the database filtered by this entity's ID, replacing the
        /// current list objects wholesale. The SCP list is keyed on EntidadeOstensiva, so it holds
        /// the SCPs for which this entity is the ostensive partner. The other lists are keyed on
        /// their entity column, and the responsible list has to exist before ValidField can run.
        /// </summary>
        public void FillLines()
        {
            #region Query Comum

            Responsaveis = DBTaxOne.GetAll<EntidadeResponsavel>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(EntidadeResponsavel.FieldsName.Entidade, ID)
            });
            SociedadesEmContaDeParticipacao = DBTaxOne.GetAll<SociedadeEmContaDeParticipacao>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(SociedadeEmContaDeParticipacao.FieldsName.EntidadeOstensiva, ID)
            });
            SubstitutoTributarios = DBTaxOne.GetAll<EntidadeSubstitutoTributario>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(EntidadeResponsavel.FieldsName.Entidade, ID)
            });
            InscricoesEstaduaisVirtuais = DBTaxOne.GetAll<EntidadeInscricaoEstadualVirtual>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(EntidadeInscricaoEstadualVirtual.FieldsName.Entidade, ID)
            });
            CategoriaImpostos = DBTaxOne.GetAll<EntidadeCategoriaImposto>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(EntidadeCategoriaImposto.FieldsName.EntidadeId, ID)
            });
            ComplementoImpostos = DBTaxOne.GetAll<EntidadeComplementoImposto>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(EntidadeComplementoImposto.FieldsName.EntidadeId, ID)
            });
            QueryValidationIgnoreList = DBTaxOne.GetAll<QueryValidationIgnore>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(QueryValidationIgnore.FieldsName.EntidadeId, ID)
            });
            UtilizacaoProcessoList = DBTaxOne.GetAll<UtilizacaoProcesso>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(UtilizacaoProcesso.FieldsName.EntidadeId, ID)
            });
            Certificados = DBTaxOne.GetAll<EntidadeCertificado>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(EntidadeCertificado.FieldsName.EntidadeId, ID)
            });
            MunicipiosEntidade = DBTaxOne.GetAll<MunicipioEntidade>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(MunicipioEntidade.FieldsName.EntidadeId, ID)
            });
            InscricaoSimplificada = DBTaxOne.GetAll<EntidadeInscricaoSimplificada>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(EntidadeInscricaoSimplificada.FieldsName.EntidadeId, ID)
            });
            #endregion
        }

        /// <summary>
        /// Returns the company database name when IsCloud is true, and the fixed name "DBInvOne"
        /// otherwise.
        /// </summary>
        public string GetDbInvName()
        {
            return IsCloud ? CompanyDb : "DBInvOne";
        }
    }
}
