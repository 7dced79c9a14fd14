/*
 * Loads, saves and removes a taxable entity (Entidade) through TableAdapter, together with eleven
 * child collections that hang off its ID. The copy constructor clones the field values and
 * rebuilds each child list from new child instances. The handlers matching the save and remove
 * phases do the following: before a save they clear self-referencing matrix links and prepare
 * password and image fields; after a save they stamp the ID onto every child and write each list;
 * before a remove they check constraints and drop the image; after a remove they mark every child
 * line removed. The properties at the end read and write the backing m_ field objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.Dominio.Entidades.Enums;
using GaldeZa.Dominio.Entidades.Gerenciamento.Cfops;
using GaldeZa.DI.Nfse.NFST;
using GaldeZa.DI.Settings;
using GaldeZa.DI.TransNotificationValidation;
using TaxOne.Tipos;
using GaldeZa.Dominio;
using GaldeZa.DI.Archives;

#pragma warning disable 1591

namespace GaldeZa.DI.Entidades
{  
    /// <summary>
    /// Entidade
    /// </summary>
    public partial class Entidade : TableAdapter
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public Entidade(Entidade entidade): this()
        {
            // this() runs before this body, so the lists filled below are the ones that
            // constructor sets up; CopyBy then copies the field values, including ID, from the
            // source.
            CopyBy(entidade);
            // Every child of the source is wrapped in a new instance built from it rather than
            // added by reference. The same pattern repeats for all eleven collections, so editing
            // a child list of the copy does not add to or remove from the source's lists.
            foreach (var responsavel in entidade.Responsaveis)
            {
                Responsaveis.Add(new EntidadeResponsavel(responsavel));
            }

            foreach (var sociedadeEmContaDeParticipacao in entidade.SociedadesEmContaDeParticipacao)
            {
                SociedadesEmContaDeParticipacao.Add(new SociedadeEmContaDeParticipacao(sociedadeEmContaDeParticipacao));
            }

            foreach (var substitutoTributario in entidade.SubstitutoTributarios)
            {
                SubstitutoTributarios.Add(new EntidadeSubstitutoTributario(substitutoTributario));
            }

            foreach (var entidadeInscricaoEstadualVirtual in entidade.InscricoesEstaduaisVirtuais)
            {
                InscricoesEstaduaisVirtuais.Add(new EntidadeInscricaoEstadualVirtual(entidadeInscricaoEstadualVirtual));
            }

            foreach (var categoriaImposto in entidade.CategoriaImpostos)
            {
                CategoriaImpostos.Add(new EntidadeCategoriaImposto(categoriaImposto));
            }

            foreach (var complementoImposto in entidade.ComplementoImpostos)
            {
                ComplementoImpostos.Add(new EntidadeComplementoImposto(complementoImposto));
            }

            foreach (var query in entidade.QueryValidationIgnoreList)
            {
                QueryValidationIgnoreList.Add(new QueryValidationIgnore(query));
            }

            foreach (var utilizacaoProcesso in entidade.UtilizacaoProcessoList)
            {
                UtilizacaoProcessoList.Add(new UtilizacaoProcesso(utilizacaoProcesso));
            }

            foreach (var certificado in entidade.Certificados)
            {
                Certificados.Add(new EntidadeCertificado(certificado));
            }

            foreach (var entidadeMunicipio in entidade.MunicipiosEntidade)
            {
                MunicipiosEntidade.Add(new MunicipioEntidade(entidadeMunicipio));
            }

            foreach (var inscricao in entidade.InscricaoSimplificada)
            {
                InscricaoSimplificada.Add(new EntidadeInscricaoSimplificada(inscricao));
            }
        }

        #region Eventos

        /// <summary>
        /// Cascades the removal to every child collection. Each list is set to Removed before its
        /// SaveLines call, so SaveLines writes the deletion instead of the lines' previous state.
        /// Responsaveis is included here, although the after-save handler treats it separately.
        /// </summary>
        private void Entidade_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {
            Responsaveis.SetState(eState.Removed);
            SaveLines(Responsaveis);

            SociedadesEmContaDeParticipacao.SetState(eState.Removed);
            SaveLines(SociedadesEmContaDeParticipacao);

            SubstitutoTributarios.SetState(eState.Removed);
            SaveLines(SubstitutoTributarios);

            InscricoesEstaduaisVirtuais.SetState(eState.Removed);
            SaveLines(InscricoesEstaduaisVirtuais);

            CategoriaImpostos.SetState(eState.Removed);
            SaveLines(CategoriaImpostos);

            ComplementoImpostos.SetState(eState.Removed);
            SaveLines(ComplementoImpostos);

            QueryValidationIgnoreList.SetState(eState.Removed);
            SaveLines(QueryValidationIgnoreList);

            UtilizacaoProcessoList.SetState(eState.Removed);
            SaveLines(UtilizacaoProcessoList);

            Certificados.SetState(eState.Removed);
            SaveLines(Certificados);

            MunicipiosEntidade.SetState(eState.Removed);
            SaveLines(MunicipiosEntidade);

            InscricaoSimplificada.SetState(eState.Removed);
            SaveLines(InscricaoSimplificada);
        }

        /// <summary>
        /// Validation runs first, on the values as set by the caller, before any of the
        /// normalizations below change them.
        /// </summary>
        private void Entidade_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            ValidField();

            // When the entity is its own consolidating matrix, both bookkeeping flags are cleared
            // but MatrizConsolidadora keeps its value. Example: with ID 5 and MatrizConsolidadora
            // 5, EscrituracaoMatriz and EscrituracaoMatrizContribuicoes both become false.
            if (MatrizConsolidadora == ID)
            {
                EscrituracaoMatriz = false;
                EscrituracaoMatrizContribuicoes = false;
            }

            // A fiscal matrix that points at the entity itself is reset to 0 and clears
            // EscrituracaoMatriz. Example: with ID 5 and MatrizConsolidadoraFiscal 5, it is saved
            // as 0.
            if (MatrizConsolidadoraFiscal == ID)
            {
                EscrituracaoMatriz = false;
                MatrizConsolidadoraFiscal = 0;
            }

            // This is the same self-reference rule for the contributions matrix, and it only
            // clears the contributions flag.
            if (MatrizConsolidadoraContrib == ID)
            {
                EscrituracaoMatrizContribuicoes = false;
                MatrizConsolidadoraContrib = 0;
            }

            // Whatever SenhaEmail holds at save time is replaced by the output of EncryptData. A
            // null or empty value is left as it is.
            if (!string.IsNullOrEmpty(SenhaEmail))
            {
                SenhaEmail = _passwordEncryptator.EncryptData(SenhaEmail);
            }

            if (!string.IsNullOrWhiteSpace(ImageFileName))
            {
                // ArchiveService.Save receives the current archive id and returns the id to store.
                // For that reason the result is written back before the entity row is saved.
                ImageArchiveId = ArchiveService.Save(ImageFileName, ImageArchiveId);
            }

            // The raw field value is checked rather than BusinessPlaceId, so a null in the backing
            // field is turned into an explicit 0 before the row is written.
            if (m_BusinessPlaceId.Value == null)
            {
                BusinessPlaceId = 0;
            }

            // This runs after the image save above. When ImageFileName is set and RemoveArchive is
            // true at the same time, the image is saved and then removed, and the entity ends with
            // ImageArchiveId 0 and an empty file name.
            if (RemoveArchive)
            {
                ArchiveService.RemoveIfExists(ImageArchiveId);
                ImageArchiveId = 0;
                ImageFileName = string.Empty;
            }
        }

        /// <summary>
        /// The constraint check comes before the archive is deleted, so a check that stops the
        /// removal by throwing leaves the image in place.
        /// </summary>
        private void Entidade_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ValidateConstraintRemove();

            ArchiveService.RemoveIfExists(ImageArchiveId);
        }

        /// <summary>
        /// This runs once the entity row is saved, so ID holds the key that is stamped onto every
        /// child below. Turning off the SubstitutoTributario or InscricaoEstadualVirtual flag marks
        /// that whole list Removed, and the SaveLines calls below then delete those lines.
        /// </summary>
        private void Entidade_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            if (!SubstitutoTributario)
                SubstitutoTributarios.SetState(eState.Removed);

            if (!InscricaoEstadualVirtual)
                InscricoesEstaduaisVirtuais.SetState(eState.Removed);

            // Responsaveis are reconciled against the stored rows rather than written blindly; see
            // SalvarResponsaveisSeNecessario.
            SalvarResponsaveisSeNecessario();

            // All stored SCP rows where this entity is the ostensive party are deleted at once.
            // The in-memory list is then written back as inserts, which makes the list a full
            // replacement of what was stored.
            var filter = new KeyValuePair<string, object>(SociedadeEmContaDeParticipacao.FieldsName.EntidadeOstensiva, ID);
            DBTaxOne.GetAll<SociedadeEmContaDeParticipacao>(filter).ForEach(c => c.Remove());

            SociedadesEmContaDeParticipacao.ForEach(c =>
            {
                c.EntidadeOstensiva = ID;
                // && binds tighter than ||, so a line becomes Removed when it was already Removed
                // or when the nature is neither of the two SPC participant values. Otherwise it
                // becomes Inserted, not Modified, because its stored row was just deleted above.
                c.StateRecord = c.StateRecord == eState.Removed || IndicadorNaturezaEnum != NaturezaPisCofinsEnum.SociedadeEmpresarialParticipanteSPC && IndicadorNaturezaEnum != NaturezaPisCofinsEnum.SociedadeCooperativaParticipanteSPC ? eState.Removed : eState.Inserted;
            });

            // Unless the entity's own nature is SociedadeEmContaDeParticipacao, stored rows that
            // point at it through the Entidade column are deleted as well.
            if (IndicadorNaturezaEnum != NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
            {
                filter = new KeyValuePair<string, object>(SociedadeEmContaDeParticipacao.FieldsName.Entidade, ID);
                DBTaxOne.GetAll<SociedadeEmContaDeParticipacao>(filter).ForEach(c => c.Remove());
            }

            // The ID is stamped on each child before any SaveLines call, so new lines of a freshly
            // inserted entity carry its key.
            SubstitutoTributarios.ForEach(c => c.Entidade = ID);

            InscricoesEstaduaisVirtuais.ForEach(c => c.Entidade = ID);

            CategoriaImpostos.ForEach(c => c.EntidadeId = ID);

            ComplementoImpostos.ForEach(c => c.EntidadeId = ID);

            QueryValidationIgnoreList.ForEach(c => c.EntidadeId = ID);

            UtilizacaoProcessoList.ForEach(c => c.EntidadeId = ID);

            Certificados.ForEach(c => c.EntidadeId = ID);

            MunicipiosEntidade.ForEach(c => c.EntidadeId = ID);

            InscricaoSimplificada.ForEach(c => c.EntidadeId = ID);

            // Each list is written in the state set above. Responsaveis is absent here because
            // SalvarResponsaveisSeNecessario already saved it.
            SaveLines(SociedadesEmContaDeParticipacao);

            SaveLines(SubstitutoTributarios);

            SaveLines(InscricoesEstaduaisVirtuais);

            SaveLines(CategoriaImpostos);

            SaveLines(ComplementoImpostos);

            SaveLines(QueryValidationIgnoreList);

            SaveLines(UtilizacaoProcessoList);

            SaveLines(Certificados);

            SaveLines(MunicipiosEntidade);

            SaveLines(InscricaoSimplificada);
        }

        /// <summary>
        /// Matches the in-memory Responsaveis to this entity's stored rows by the Responsavel
        /// value. Example: the stored rows are A and B, and the list holds A (kept) and C (new).
        /// Stored A becomes Modified and list A is reset to default(eState). C becomes Inserted. B
        /// is unmatched, so it is marked Removed and appended to Responsaveis.
        /// </summary>
        private void SalvarResponsaveisSeNecessario()
        {
            var filter = new KeyValuePair<string, object>(EntidadeResponsavel.FieldsName.Entidade, ID);

            var todosResponsaveis = DBTaxOne.GetAll<EntidadeResponsavel>(filter).ToList();

            var responsaveisRelacionados = new HashSet<EntidadeResponsavel>();

            foreach (var responsavel in Responsaveis)
            {
                responsavel.Entidade = ID;

                // FirstOrDefault pairs each list entry with only the first stored row of the same
                // Responsavel. Any further stored duplicates stay unmatched and are removed below.
                var responsavelRelacionado = todosResponsaveis.FirstOrDefault(c => c.Responsavel == responsavel.Responsavel);

                if (responsavelRelacionado != null)
                {
                    responsaveisRelacionados.Add(responsavelRelacionado);

                    if (responsavel.StateRecord == eState.Removed)
                        responsavelRelacionado.StateRecord = eState.Removed;
                    else
                    {
                        responsavelRelacionado.StateRecord = eState.Modified;
                        // The change is carried by the stored instance marked Modified. The
                        // in-memory twin is reset so the same person is not also saved from the
                        // list entry.
                        responsavel.StateRecord = default(eState);
                    }
                }
                else if (responsavel.StateRecord != eState.Removed)
                    responsavel.StateRecord = eState.Inserted;
            }

            var responsaveisAExcluir = todosResponsaveis.Except(responsaveisRelacionados);

            foreach (var responsavelAExcluir in responsaveisAExcluir)
            {
                responsavelAExcluir.StateRecord = eState.Removed;
                // Appending changes the entity's own list, so after the save Responsaveis also
                // contains these removed rows.
                Responsaveis.Add(responsavelAExcluir);
            }

            // Only lines in one of the three write states are passed on. If nothing qualifies,
            // SaveLines is not called at all.
            var responsaveisASalvar = Responsaveis.Where(r => r.StateRecord == eState.Removed || r.StateRecord == eState.Modified || r.StateRecord == eState.Inserted).ToList();

            if (responsaveisASalvar.Any())
                SaveLines(responsaveisASalvar);
        }
        #endregion

        #region Propriedades BD

        /// <summary>
        /// Each property below reads its backing field through a typed getter (GetInt32, GetString,
        /// GetBool/GetBoolean, GetDateTime) and writes the raw Value. The field name mostly matches
        /// the property with an m_ prefix. ID is the key that the after-save handler copies onto
        /// every child line.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }
        public string NIRE
        {
            get { return m_NIRE.GetString(); }
            set { m_NIRE.Value = value; }
        }
        /// <summary>
        /// Data de Cadastro
        /// </summary>
        public DateTime DataCadastro
        {
            get { return m_DataCadastro.GetDateTime(); }
            set { m_DataCadastro.Value = value; }
        }
        /// <summary>
        /// Razão Social
        /// </summary>
        public string RazaoSocial
        {
            get { return m_RazaoSocial.GetString(); }
            set { m_RazaoSocial.Value = value; }
        }
        /// <summary>
        /// Nome Fantasia
        /// </summary>
        public string NomeFantasia
        {
            get { return m_NomeFantasia.GetString(); }
            set { m_NomeFantasia.Value = value; }
        }
        /// <summary>
        /// CNPJ
        /// </summary>
        public string CNPJ
        {
            get { return m_CNPJ.GetString(); }
            set { m_CNPJ.Value = value; }
        }
        /// <summary>
        /// CNO
        /// </summary>
        public string CNO
        {
            get { return m_CNO.GetString(); }
            set { m_CNO.Value = value; }
        }
        /// <summary>
        /// CPF
        /// </summary>
        public string CPF
        {
            get { return m_CPF.GetString(); }
            set { m_CPF.Value = value; }
        }
        /// <summary>
        /// País
        /// </summary>
        public string Pais
        {
            get { return m_Pais.GetString(); }
            set { m_Pais.Value = value; }
        }
        /// <summary>
        /// UF
        /// </summary>
        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }
        /// <summary>
        /// Inscrição estadual
        /// </summary>
        public string IE
        {
            get { return m_IE.GetString(); }
            set { m_IE.Value = value; }
        }
        /// <summary>
        /// Municipio
        /// </summary>
        public int Municipio
        {
            get { return m_Municipio.GetInt32(); }
            set { m_Municipio.Value = value; }
        }
        /// <summary>
        /// Descrição do municipio
        /// </summary>
        public string MunicipioDescricao
        {
            get { return m_MunicipioDescricao.GetString(); }
            set { m_MunicipioDescricao.Value = value; }
        }
        /// <summary>
        /// I.M
        /// </summary>
        public string IM
        {
            get { return m_IM.GetString(); }
            set { m_IM.Value = value; }
        }
        public string CCM
        {
            get { return m_CCM.GetString(); }
            set { m_CCM.Value = value; }
        }
        /// <summary>
        /// SUFRAMA
        /// </summary>
        public string Suframa
        {
            get { return m_Suframa.GetString(); }
            set { m_Suframa.Value = value; }
        }
        /// <summary>
        /// Indicador de atividade
        /// </summary>
        public int IndicadorAtividade
        {
            get { return m_IndicadorAtividade.GetInt32(); }
            set { m_IndicadorAtividade.Value = value; }
        }
        /// <summary>
        /// Indicador de Natureza
        /// </summary>
        public int IndicadorNatureza
        {
            // This stored integer decides the SCP handling in the after-save handler, through
            // IndicadorNaturezaEnum.
            get { return m_IndicadorNatureza.GetInt32(); }
            set { m_IndicadorNatureza.Value = value; }
        }

        /// <summary>
        /// The enum views cast the stored integer without a range check, so an integer with no
        /// matching member comes back as an unnamed enum value. The setters write the integer
        /// through To&lt;int&gt;.
        /// </summary>
        public NaturezaPisCofinsEnum IndicadorNaturezaEnum
        {
            get { return (NaturezaPisCofinsEnum)IndicadorNatureza; }
            set { IndicadorNatureza = value.To<int>(); }
        }

        public AtividadeEnum IndicadorAtividadeEnum
        {
            get { return (AtividadeEnum)IndicadorAtividade; }
            set { IndicadorAtividade = value.To<int>(); }
        }

        /// <summary>
        /// Indicador de Classificação do Equiparado a Industrial
        /// </summary>
        public int ClassificacaoEquiparadoIndustrial
        {
            get { return m_ClassificacaoEquiparadoIndustrial.GetInt32(); }
            set { m_ClassificacaoEquiparadoIndustrial.Value = value; }
        }

        public ClassificacaoIndustrialEnum ClassificacaoIndustrialEquiparadoEnum
        {
            get { return (ClassificacaoIndustrialEnum)ClassificacaoEquiparadoIndustrial; }
            set { ClassificacaoEquiparadoIndustrial = value.To<int>(); }
        }

        /// <summary>
        /// This is backed by PartnerTelephoneId rather than by a field of its own.
        /// </summary>
        public PartnerTelephoneEnum PartnerTelEnum
        {
            get { return (PartnerTelephoneEnum)this.PartnerTelephoneId; }
            set { this.PartnerTelephoneId = value.To<int>(); }
        }

        /// <summary>
        /// This goes through InformacoesAdicionasiId, whose backing field is
        /// m_ObservacoesFiscaisId.
        /// </summary>
        public ObservacoesFiscaisEnum ObsFiscaisEnum
        {
            get { return (ObservacoesFiscaisEnum)this.InformacoesAdicionasiId; }
            set { this.InformacoesAdicionasiId = value.To<int>(); }
        }

        public bool ContribuinteIPI
        {
            get { return m_ContribuinteIPI.GetBool(); }
            set { m_ContribuinteIPI.Value = value; }
        }
        public int DespesaAdicionalIPI
        {
            get { return m_DespesaAdicionalIPI.GetInt32(); }
            set { m_DespesaAdicionalIPI.Value = value; }
        }
        public int DespesaAdicionalICMS
        {
            get { return m_DespesaAdicionalICMS.GetInt32(); }
            set { m_DespesaAdicionalICMS.Value = value; }
        }
        public bool IsDespesaAdicionalICMS
        {
            get { return m_IsDespesaAdicionalICMS.GetBool(); }
            set { m_IsDespesaAdicionalICMS.Value = value; }
        }
        /// <summary>
        /// CEP
        /// </summary>
        public string CEP
        {
            get { return m_CEP.GetString(); }
            set { m_CEP.Value = value; }
        }
        /// <summary>
        /// Endereco
        /// </summary>
        public string Endereco
        {
            get { return m_Endereco.GetString(); }
            set { m_Endereco.Value = value; }
        }
        /// <summary>
        /// Número
        /// </summary>
        public string Numero
        {
            get { return m_Numero.GetString(); }
            set { m_Numero.Value = value; }
        }
        /// <summary>
        /// Complemento
        /// </summary>
        public string Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }
        /// <summary>
        /// Bairro
        /// </summary>
        public string Bairro
        {
            get { return m_Bairro.GetString(); }
            set { m_Bairro.Value = value; }
        }
        /// <summary>
        /// Tipo de Endereco
        /// </summary>
        public int TipoEndereco
        {
            get { return m_TipoEndereco.GetInt32(); }
            set { m_TipoEndereco.Value = value; }
        }

        /// <summary>
        /// DDD  da Fone
        /// </summary>
        public string FoneDDD
        {
            get { return m_FoneDDD.GetString(); }
            set { m_FoneDDD.Value = value; }
        }
        /// <summary>
        /// Fone
        /// </summary>
        public string Fone
        {
            get { return m_Fone.GetString(); }
            set { m_Fone.Value = value; }
        }
        /// <summary>
        /// DDD do Fax
        /// </summary>
        public string FaxDDD
        {
            get { return m_FaxDDD.GetString(); }
            set { m_FaxDDD.Value = value; }
        }
        /// <summary>
        /// Fax
        /// </summary>
        public string Fax
        {
            get { return m_Fax.GetString(); }
            set { m_Fax.Value = value; }
        }
        public string FoneSACModel22
        {
            get { return m_FoneSACModel22.GetString(); }
            set { m_FoneSACModel22.Value = value; }
        }
        /// <summary>
        /// Email
        /// </summary>
        public string Email
        {
            get { return m_Email.GetString(); }
            set { m_Email.Value = value; }
        }
        /// <summary>
        /// CompanyDb
        /// </summary>
        public string CompanyDb
        {
            get { return m_CompanyDb.GetString(); }
            set { m_CompanyDb.Value = value; }
        }

        /// <summary>
        /// When this equals ID, the before-save handler clears both matrix bookkeeping flags.
        /// </summary>
        public int MatrizConsolidadora
        {
            get { return m_MatrizConsolidadora.GetInt32(); }
            set { m_MatrizConsolidadora.Value = value; }
        }

        /// <summary>
        /// CaixaPostal
        /// </summary>
        public string CaixaPostal
        {
            get { return m_CaixaPostal.GetString(); }
            set { m_CaixaPostal.Value = value; }
        }

        /// <summary>
        /// When this is false at save time, every SubstitutoTributarios line is marked Removed and
        /// deleted.
        /// </summary>
        public bool SubstitutoTributario
        {
            get { return m_SubstitutoTributario.GetBool(); }
            set { m_SubstitutoTributario.Value = value; }
        }

        /// <summary>
        /// When this is false at save time, every InscricoesEstaduaisVirtuais line is marked
        /// Removed and deleted.
        /// </summary>
        public bool InscricaoEstadualVirtual
        {
            get { return m_InscricaoEstadualVirtual.GetBool(); }
            set { m_InscricaoEstadualVirtual.Value = value; }
        }
        public string PrjCode
        {
            get { return m_PrjCode.GetString(); }
            set { m_PrjCode.Value = value; }
        }

        public string UserName
        {
            get { return m_UserName.GetString(); }
            set { m_UserName.Value = value; }
        }

        public string Password
        {
            get { return m_Password.GetString(); }
            set { m_Password.Value = value; }
        }

        public int OrigemParticipante
        {
            get { return m_OrigemParticipante.GetInt32(); }
            set { m_OrigemParticipante.Value = value; }
        }

        public OrigemParticipanteEnum OrigemParticipanteEnum
        {
            get { return (OrigemParticipanteEnum)OrigemParticipante; }
            // The setter writes m_OrigemParticipante directly instead of going through the
            // OrigemParticipante property; the stored value is the same.
            set { m_OrigemParticipante.Value = value.To<int>(); }
        }

        /// <summary>
        /// The before-save handler turns a null backing value into 0 before the row is written.
        /// </summary>
        public int BusinessPlaceId
        {
            get { return m_BusinessPlaceId.GetInt32(); }
            set { m_BusinessPlaceId.Value = value; }
        }

        public bool EscrituracaoMatriz
        {
            get { return m_EscrituracaoMatriz.GetBoolean(); }
            set { m_EscrituracaoMatriz.Value = value; }
        }

        public bool EscrituracaoMatrizContribuicoes
        {
            get { return m_EscrituracaoMatrizContribuicoes.GetBoolean(); }
            set { m_EscrituracaoMatrizContribuicoes.Value = value; }
        }

        public bool ChecarCamposObrigatorios
        {
            get { return m_ChecarCamposObrigatorios.GetBoolean(); }
            set { m_ChecarCamposObrigatorios.Value = value; }
        }

        public bool ChecarIpiBaseOutrasIcms
        {
            get { return m_ChecarIpiBaseOutrasIcms.GetBoolean(); }
            set { m_ChecarIpiBaseOutrasIcms.Value = value; }
        }

        public bool ChecarIcmsStBaseOutrasIcms
        {
            get { return m_ChecarIcmsStBaseOutrasIcms.GetBoolean(); }
            set { m_ChecarIcmsStBaseOutrasIcms.Value = value; }
        }

        public string CnaeId
        {
            get { return m_CnaeId.GetString(); }
            set { m_CnaeId.Value = value; }
        }

        /// <summary>
        /// This is set from ArchiveService.Save on save, reset to 0 when RemoveArchive is true, and
        /// used to delete the archive when the entity is removed.
        /// </summary>
        public int ImageArchiveId
        {
            get { return m_ImageArchiveId.GetInt32(); }
            set { m_ImageArchiveId.Value = value; }
        }

        public bool UseIncludeInPriceOfB1
        {
            get { return m_UseIncludeInPriceOfB1.GetBoolean(); }
            set { m_UseIncludeInPriceOfB1.Value = value; }
        }

        public bool UseIncludeInPriceIcmsStOfB1
        {
            get { return m_UseIncludeInPriceIcmsStOfB1.GetBoolean(); }
            set { m_UseIncludeInPriceIcmsStOfB1.Value = value; }
        }

        public bool HideCommentsP2
        {
            get { return m_HideCommentsP2.GetBoolean(); }
            set { m_HideCommentsP2.Value = value; }
        }

        public bool Ref1
        {
            get { return m_Ref1.GetBoolean(); }
            set { m_Ref1.Value = value; }
        }

        public bool Ref2
        {
            get { return m_Ref2.GetBoolean(); }
            set { m_Ref2.Value = value; }
        }

        public bool Ref3
        {
            get { return m_Ref3.GetBoolean(); }
            set { m_Ref3.Value = value; }
        }

        public bool Iniciais
        {
            get { return m_Iniciais.GetBoolean(); }
            set { m_Iniciais.Value = value; }
        }

        public bool Finais
        {
            get { return m_Finais.GetBoolean(); }
            set { m_Finais.Value = value; }
        }

        /// <summary>
        /// The backing field is m_DimensionId, not m_DimensaoId.
        /// </summary>
        public int DimensaoId
        {
            get { return m_DimensionId.GetInt32(); }
            set { m_DimensionId.Value = value; }
        }

        /// <summary>
        /// Returns true only for a positive DimensaoId; 0 or a negative value means no dimension is
        /// used.
        /// </summary>
        public bool UseDimensionSped()
        {
            return DimensaoId > 0;
        }

        public int PartnerTelephoneId
        {
            get { return m_PartnerTelephoneId.GetInt32(); }
            set { m_PartnerTelephoneId.Value = value; }
        }

        public bool GerarMagneticosPeriodoParcial
        {
            get { return m_GerarMagneticosPeriodoParcial.GetBoolean(); }
            set { m_GerarMagneticosPeriodoParcial.Value = value; }
        }

        public bool DelSpecialCharFromItemCode
        {
            get { return m_DelSpecialCharFromItemCode.GetBoolean(); }
            set { m_DelSpecialCharFromItemCode.Value = value; }
        }

        public bool UpdateIndexes
        {
            get { return m_UpdateIndexes.GetBoolean(); }
            set { m_UpdateIndexes.Value = value; }
        }

        /// <summary>
        /// The backing field uses the shorter name m_UnitaryPriceInvWith6DecimalPlaces.
        /// </summary>
        public bool UnitaryPriceInventoryWith6DecimalPlaces
        {
            get { return m_UnitaryPriceInvWith6DecimalPlaces.GetBoolean(); }
            set { m_UnitaryPriceInvWith6DecimalPlaces.Value = value; }
        }

        public string CampoAliqValorPISCOFINS
        {
            get { return m_CampoAliqValorPISCOFINS.GetString(); }
            set { m_CampoAliqValorPISCOFINS.Value = value; }
        }

        /// <summary>
        /// The backing field is m_ObservacoesFiscaisId. ObsFiscaisEnum reads and writes through
        /// this property.
        /// </summary>
        public int InformacoesAdicionasiId
        {
            get { return m_ObservacoesFiscaisId.GetInt32(); }
            set { m_ObservacoesFiscaisId.Value = value; }
        }

        public bool UsarUnidadeMedidaPadraoSap8
        {
            get { return m_UsarUnidadeMedidaPadraoSap8.GetBoolean(); }
            set { m_UsarUnidadeMedidaPadraoSap8.Value = value; }
        }

        public bool IsCloud
        {
            get { return m_IsCloud.GetBool(); }
            set { m_IsCloud.Value = value; }
        }
        #endregion
    }
}
#pragma warning restore 1591
