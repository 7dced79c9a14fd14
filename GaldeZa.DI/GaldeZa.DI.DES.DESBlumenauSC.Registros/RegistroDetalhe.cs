/*
 * Writes one fixed-layout detail line, with record identifier "2", for each group of movements
 * read from the store. The constructor registers the field objects in the order they appear on the
 * line. Append then filters and groups the movements and looks up each group's NFS-e document. It
 * assigns a value to every field and calls AppendLine, so the field objects are shared scratch
 * state that each group overwrites. TipoRegistro must be set before Append, because it decides
 * whether entry or exit movements are read. The public helpers work out the municipality and state
 * where ISS is collected, from the operation direction, the retention and the document's operation
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DESBlumenauSC.Configuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.Nfse;
using NotaFiscalDeServicos = GaldeZa.Dominio.Nfse.NotaFiscalDeServicos;
using GaldeZa.Dominio.Sbo.Localizacoes;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DESBlumenauSC.Registros
{
    public class RegistroDetalhe : Registro, IRegistroFilho
    {
        /// <summary>
        /// Supplies the movements, the NFS-e documents and the reporting entity. Every fallback
        /// municipality code and state in this class comes from its Entidade.
        /// </summary>
        private readonly IDesScStore _desScStore;
        /// <summary>
        /// Resolved in the constructor and used only by ObterUfPorIbgeCode, to turn an IBGE
        /// municipality code into a state.
        /// </summary>
        private readonly ITodosOsMunicipiosDoSap _todosOsMunicipiosDoSap;
        /// <summary>
        /// Read by Append to choose its source: Tomador reads entry movements, and any other value
        /// reads exit movements.
        /// </summary>
        public TipoRegistroEnum TipoRegistro { get; set; }
        #region CAMPOS

        /// <summary>
        /// Each field object holds the value for the current line only, and every Append iteration
        /// assigns all of them before writing.
        /// </summary>
        private readonly NumericoComPonto _numero = new NumericoComPonto("Número da Nota Fiscal", 1, true);
        private readonly Alpha _serie = new Alpha("Série da Nota Fiscal", 5, false, true);
        private readonly NumericoComPonto _esDocumentoTipo = new NumericoComPonto("Define o tipo da Nota Fiscal", 1, true);
        private readonly NumericoDataComSeparador _dtEmissao = new NumericoDataComSeparador("Data da emissão da Nota Fiscal", true, 8);
        private readonly Alpha _cdNaturezaOperacao = new Alpha("Código da Natureza da Operação", 1, false, true);
        private readonly NumericoComPonto _cdRegimeEspecialTributacao = new NumericoComPonto("Código de identificação do Regime Especial de Tributação", 1, true);
        private readonly Alpha _snOptanteSimplesNacional = new Alpha("Optante pelo Simples Nacional", 1, false, true);
        private readonly NumericoComPonto _cdStatus = new NumericoComPonto("Status da Nota Fiscal", 1, true);
        private readonly Alpha _outrasInformacoes = new Alpha("Informações adicionais ao documento", 255, false);
        private readonly Alpha _esItemListaServico = new Alpha("Código de espeficação da Atividade", 10, false, true);
        /// <summary>
        /// Monetary fields pass 2 as their last constructor argument, the number of decimal places.
        /// </summary>
        private readonly NumericoComPonto _vlServicos = new NumericoComPonto("Valor total do serviço", 18, true, false, 2);
        private readonly NumericoComPonto _vlDeducao = new NumericoComPonto("Valor de dedução", 18, false, false, 2);
        private readonly NumericoComPonto _snIssRetido = new NumericoComPonto("Retenção na fonte", 1, true);
        private readonly NumericoComPonto _vlIss = new NumericoComPonto("Valor do ISS-Imposto", 18, true, false, 2);
        private readonly NumericoComPonto _vlIssRetido = new NumericoComPonto("Valor do ISS retido", 18, false, false, 2);
        private readonly NumericoComPonto _vlOutrasRetencoes = new NumericoComPonto("Valor de outras retenções", 18, false, false, 2);
        private readonly NumericoComPonto _vlBaseCalculo = new NumericoComPonto("Valor da base de cálculo", 18, true, false, 2);
        private readonly NumericoComPonto _vlAliquota = new NumericoComPonto("Valor da alíquota do serviço", 5, true, false, 2);
        /// <summary>
        /// The fields from here through _Email describe the other party and are filled from the
        /// group's Participante.
        /// </summary>
        private readonly NumericoComPonto _CdCpfCnpjTipo = new NumericoComPonto("Tipo do CPF/CNPJ do tomador/provedor do Serviço", 1);
        private readonly Alpha _CpfCnpj = new Alpha("CPF/CNPJ do tomador/provedor do Serviço", 14);
        private readonly Alpha _InscricaoMunicipal = new Alpha("Inscrição Municipal do tomador/provedor de Serviço", 15);
        private readonly Alpha _RazaoSocial = new Alpha("Razão Social do tomador/provedor de Serviço", 120);
        private readonly Alpha _Endereco = new Alpha("Endereço do tomador/provedor de Serviço", 130);
        private readonly Alpha _EnderecoNumero = new Alpha("Número do tomador/provedor de Serviço", 10);
        private readonly Alpha _EnderecoComplemento = new Alpha("Complemento do tomador/provedor de Serviço", 60);
        private readonly Alpha _EnderecoBairro = new Alpha("Bairro do tomador/provedor de Serviço", 60);
        private readonly Alpha _EnderecoUf = new Alpha("Estado do endereço do tomador/provedor de Serviço", 2);
        private readonly Alpha _EnderecoCep = new Alpha("CEP do endereço do do tomador/provedor de Serviço", 8);
        private readonly NumericoComPonto _EnderecoEsMunicipio = new NumericoComPonto("Código do município do tomador/provedor de Serviço conforme a tabela do IBGE", 1);
        private readonly Alpha _Telefone = new Alpha("Telefone do tomador/provedor de Serviço", 15);
        private readonly Alpha _Email = new Alpha("Email do tomador/provedor de Serviço", 100);
        /// <summary>
        /// The collection municipality and its state are not taken directly from a movement.
        /// ObterCodigoMunicipioRecolhimento and ObterUF compute them.
        /// </summary>
        private readonly Alpha _recolhimentoEsMunicipio = new Alpha("Código do município conforme a tabela do IBGE", 255, false, true);
        private readonly Alpha _recolhimentoUf = new Alpha("Estado do município do recolhimento", 2, false, true);
        private readonly Alpha _snIssTributavel = new Alpha("Indictomador/provedor de incidência do ISS", 1, false, true);

        #endregion

        /// <summary>
        /// The base class receives "2" as the record identifier. The municipality service is
        /// resolved through Resolve rather than injected, so it must be registered wherever this
        /// class is built.
        /// </summary>
        public RegistroDetalhe(IDesScStore desScStore) : base("2")
        {
            _desScStore           = desScStore;
            _todosOsMunicipiosDoSap = this.Resolve<ITodosOsMunicipiosDoSap>();
            AdicionarCampos();
        }

        /// <summary>
        /// The order of the AddField calls is the column order of the written line. Reordering,
        /// adding or removing a call changes the layout of every line.
        /// </summary>
        private void AdicionarCampos()
        {
            this.AddField(_numero);
            this.AddField(_serie);
            this.AddField(_esDocumentoTipo);
            this.AddField(_dtEmissao);
            this.AddField(_cdNaturezaOperacao);
            this.AddField(_cdRegimeEspecialTributacao);
            this.AddField(_snOptanteSimplesNacional);
            this.AddField(_cdStatus);
            this.AddField(_outrasInformacoes);
            this.AddField(_esItemListaServico);
            this.AddField(_vlServicos);
            this.AddField(_vlDeducao);
            this.AddField(_snIssRetido);
            this.AddField(_vlIss);
            this.AddField(_vlIssRetido);
            this.AddField(_vlOutrasRetencoes);
            this.AddField(_vlBaseCalculo);
            this.AddField(_vlAliquota);
            this.AddField(_CdCpfCnpjTipo);
            this.AddField(_CpfCnpj);
            this.AddField(_InscricaoMunicipal);
            this.AddField(_RazaoSocial);
            this.AddField(_Endereco);
            this.AddField(_EnderecoNumero);
            this.AddField(_EnderecoComplemento);
            this.AddField(_EnderecoBairro);
            this.AddField(_EnderecoUf);
            this.AddField(_EnderecoCep);
            this.AddField(_EnderecoEsMunicipio);
            this.AddField(_Telefone);
            this.AddField(_Email);
            this.AddField(_recolhimentoEsMunicipio);
            this.AddField(_recolhimentoUf);
            this.AddField(_snIssTributavel);
        }

        /// <summary>
        /// Writes one line per group of movements; chaveRegistroSuperior is not read.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // For Tomador, entry movements with municipality code "4202404" are excluded. The key
            // combines the document identity with its header data, participant, amount and rates.
            // Rows of one document that differ in any key member, for example AliqIss, therefore
            // become separate lines. ToList fixes the groups before the loop starts.
            foreach (var movimento in (TipoRegistro == TipoRegistroEnum.Tomador
                                              ? _desScStore.Movimentos.SomenteEntradas()
                                                           .Where(x => x.CodigoIbgeMunicipio != "4202404")
                                              : _desScStore.Movimentos.SomenteSaidas())
                                     .GroupBy(x => new
                                                   {
                                                       x.DocEntry,
                                                       x.ObjType,
                                                       x.Serial,
                                                       x.SeriesStr,
                                                       x.ModeloFiscal,
                                                       x.DocDate,
                                                       x.NaturezaOperacao,
                                                       x.CodRegEspecTrib,
                                                       x.SimplesNacional,
                                                       x.Situacao,
                                                       x.Comments,
                                                       x.CodigoServicoFederal,
                                                       x.SujeitoIrf,
                                                       x.AliqIss,
                                                       x.Participante,
                                                       x.IndIncidenciaISS,
                                                       x.IndicadorOperacao,
                                                       x.ValorContabil,
                                                       x.AliqIssRetido
                                                   }).ToList())
            {
                // Matches on DocEntry, document type and the current entity. The result is null
                // when no NFS-e exists, and the nature and collection-place logic then falls back
                // to movement or entity data.
                var documentoNfse = _desScStore.MovimentoNfse.FirstOrDefault(x =>
                                                       x.DocEntry == movimento.Key.DocEntry &&
                                                       x.DocType == movimento.Key.ObjType &&
                                                       x.EntityId == _desScStore.Entidade.ID);
                #region atribuicoes e formatacoes

                _numero.Value                  = movimento.Key.Serial;
                _serie.Value                   = movimento.Key.SeriesStr;
                // Fiscal model "2D" gives document type 3; every other model gives 1.
                _esDocumentoTipo.Value         = movimento.Key.ModeloFiscal == "2D" ? 3 : 1;
                _dtEmissao.Value               = movimento.Key.DocDate;
                // With no NFS-e, or an NFS-e with TypeOperation 6, the movement's nature is used,
                // and "0" becomes empty. Otherwise the document's TypeOperation is written. For
                // example, TypeOperation 7 writes "7", while TypeOperation 6 with nature "0"
                // writes an empty value.
                _cdNaturezaOperacao.Value      = documentoNfse == null || documentoNfse.TypeOperation == 6
                                                         ? movimento.Key.NaturezaOperacao == "0"
                                                                   ? string.Empty
                                                                   : movimento.Key.NaturezaOperacao
                                                         : documentoNfse.TypeOperation.ToString();
                _cdRegimeEspecialTributacao.Value = movimento.Key.CodRegEspecTrib;
                
                // 0 leaves the field empty and 2 stays 2. Any other value, such as 1 or 3, is
                // written as 1.
                if (movimento.Key.SimplesNacional == 0)
                {
                    _snOptanteSimplesNacional.Value = string.Empty;
                }
                else
                {
                    _snOptanteSimplesNacional.Value = movimento.Key.SimplesNacional == 2 ? 2 : 1;
                }

                // A retention counts only when the group is flagged "Y" and its retained ISS sums
                // to more than zero. With "Y" and a sum of 0, the ISS value, base and rate come
                // from the ordinary columns and the retained flag is 2.
                var novoIrf = movimento.Key.SujeitoIrf == "Y" && movimento.Sum(x => x.ValorIssRetido) > 0;
                // Situations in the cancellation set give status 2, and any other situation gives
                // 1.
                _cdStatus.Value                = Consts.SituacoesCancelamento.Contains(movimento.Key.Situacao) ? 2 : 1;
                _outrasInformacoes.Value       = movimento.Key.Comments;
                _esItemListaServico.Value      = movimento.Key.CodigoServicoFederal;
                _vlServicos.Value              = movimento.Key.ValorContabil;
                // The deduction is the sum of the group's exempt ISS values.
                _vlDeducao.Value               = movimento.Sum(x => x.ValorIssIsentas);
                _snIssRetido.Value             = novoIrf ? 1 : 2;
                _vlIss.Value                   = novoIrf ? movimento.Sum(x => x.ValorIssRetido) : movimento.Sum(x => x.ValorIss);
                // Reads back _snIssRetido, set two lines earlier, so the result matches novoIrf.
                // Moving this line above that assignment would read the previous group's flag.
                _vlIssRetido.Value             = (int) _snIssRetido.Value == 1 ? movimento.Sum(x => x.ValorIssRetido) : decimal.Zero;
                // The sum of all retentions minus the retained ISS. For example, 150.00 in total
                // with 100.00 of ISS retained gives 50.00.
                _vlOutrasRetencoes.Value       = movimento.Sum(x => x.ValorTotalRt) - movimento.Sum(x => x.ValorIssRetido);
                _vlBaseCalculo.Value           = novoIrf ? movimento.Sum(x => x.BaseIssRetido) : movimento.Sum(x => x.ValorBaseIss);
                _vlAliquota.Value              = novoIrf ? movimento.Key.AliqIssRetido : movimento.Key.AliqIss;
                // These lines dereference Participante directly, so a group with no participant
                // fails here, even though the collection-place helpers accept null.
                _CdCpfCnpjTipo.Value           = DefinitrTipoIndFiscal(movimento.Key.Participante);
                _CpfCnpj.Value                 = ObterIndFiscal(movimento.Key.Participante);
                _InscricaoMunicipal.Value      = movimento.Key.Participante.Im.NoSimbols();
                _RazaoSocial.Value             = movimento.Key.Participante.Nome;
                _Endereco.Value                = movimento.Key.Participante.Endereco;
                _EnderecoNumero.Value          = movimento.Key.Participante.Numero;
                _EnderecoComplemento.Value     = movimento.Key.Participante.Complemento;
                _EnderecoBairro.Value          = movimento.Key.Participante.Bairro;
                _EnderecoUf.Value              = movimento.Key.Participante.State;
                _EnderecoCep.Value             = movimento.Key.Participante.Cep.SomenteNumeros();
                _EnderecoEsMunicipio.Value     = movimento.Key.Participante.CodigoMunicipio;
                _Telefone.Value                = movimento.Key.Participante.Fone1;
                _Email.Value                   = movimento.Key.Participante.Email;
                // Both helpers receive the group itself, because the choice depends on the group's
                // direction and retained ISS sum.
                _recolhimentoEsMunicipio.Value = ObterCodigoMunicipioRecolhimento(documentoNfse, movimento.Key.Participante, movimento);
                _recolhimentoUf.Value          = ObterUF(documentoNfse, movimento.Key.Participante, movimento);
                // An incidence indicator of "0" is written as empty; any other code is copied as
                // is.
                _snIssTributavel.Value         = movimento.Key.IndIncidenciaISS == "0" ? string.Empty : movimento.Key.IndIncidenciaISS;

                #endregion

                // Writes the current field values. It must follow every assignment above, because
                // the fields still hold values from the previous group.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Null group key: returns the entity's code. Entry: returns the entity's code if ISS was
        /// retained, otherwise the participant's code, or the entity's code when that is null.
        /// Exit: returns the entity's code when there is no NFS-e. Otherwise TypeOperation 6 gives
        /// the document's IbgeCodeOperation as text, 7 gives the participant's code, and any other
        /// type gives the entity's code.
        /// </summary>
        public string ObterCodigoMunicipioRecolhimento(
            NotaFiscalDeServicos.Doc documentoNfse, Participante participante, IGrouping<dynamic, Movimento> movimento)
        {
            if (movimento?.Key == null)
            {
                return _desScStore.Entidade.MunicipioCodigoIBGE;
            }

            if (movimento.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada)
            {
                // Uses the same test as novoIrf in Append, so the collection place agrees with the
                // retention fields on the same line.
                var possuiRetencao = movimento.Key.SujeitoIrf == "Y" && movimento.Sum(x => x.ValorIssRetido) > 0;
                return possuiRetencao
                               ? _desScStore.Entidade.MunicipioCodigoIBGE
                               : participante?.CodigoMunicipio ?? _desScStore.Entidade.MunicipioCodigoIBGE;
            }

            return documentoNfse == null
                           ? _desScStore.Entidade.MunicipioCodigoIBGE
                           : documentoNfse.TypeOperation switch {
                               6 => documentoNfse.IbgeCodeOperation.ToString(),
                               7 => participante?.CodigoMunicipio ?? _desScStore.Entidade.MunicipioCodigoIBGE,
                               _ => _desScStore.Entidade.MunicipioCodigoIBGE
                           };
        }

        /// <summary>
        /// Same decision as ObterCodigoMunicipioRecolhimento, returning a state instead. For
        /// TypeOperation 6, it looks the state up from the document's IBGE code.
        /// </summary>
        public string ObterUF(NotaFiscalDeServicos.Doc documentoNfse, Participante participante,
                              IGrouping<dynamic, Movimento> movimento)
        {
            if (movimento?.Key == null)
            {
                return _desScStore.Entidade.UF;
            }

            if (movimento.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada)
            {
                // On entries, the state is read from the group key's Participante rather than the
                // parameter. Append passes the same object for both.
                var possuiRetencao = movimento.Key.SujeitoIrf == "Y" && movimento.Sum(x => x.ValorIssRetido) > 0;
                return possuiRetencao
                               ? _desScStore.Entidade.UF
                               : movimento.Key.Participante?.State ?? _desScStore.Entidade.UF;
            }

            return documentoNfse == null
                           ? _desScStore.Entidade.UF
                           : documentoNfse.TypeOperation switch {
                               6 => ObterUfPorIbgeCode(documentoNfse.IbgeCodeOperation) ?? _desScStore.Entidade.UF,
                               7 => participante?.State ?? _desScStore.Entidade.UF,
                               _ => _desScStore.Entidade.UF
                           };
        }

        /// <summary>
        /// Priority is the foreign identifier first, then CNPJ, then CPF, each reduced with
        /// SomenteNumeros. A participant with both a CNPJ and a CPF yields the CNPJ.
        /// </summary>
        private string ObterIndFiscal(Participante participante)
        {
            if (!string.IsNullOrEmpty(participante.IdEstrangeiro))
            {
                return participante.IdEstrangeiro.SomenteNumeros();
            }

            return !string.IsNullOrEmpty(participante.Cnpj)
                           ? participante.Cnpj.SomenteNumeros()
                           : participante.Cpf.SomenteNumeros();
        }

        /// <summary>
        /// Follows the same priority as ObterIndFiscal, so the type code matches the number
        /// written: 3 for a foreign identifier, 2 for a CNPJ, and 1 otherwise. An otherwise empty
        /// participant gets 1.
        /// </summary>
        private int DefinitrTipoIndFiscal(Participante participante)
        {
            if (!string.IsNullOrEmpty(participante.IdEstrangeiro))
            {
                return 3;
            }

            return string.IsNullOrEmpty(participante.Cnpj) ? 1 : 2;
        }

        private string ObterUfPorIbgeCode(int ibgeCode)
        {
            // The code is converted to text and looked up for the current entity. Empty is
            // returned when there is no match or the match has no state.
            return _todosOsMunicipiosDoSap.ObterPor(_desScStore.Entidade, $"{ibgeCode}")?.State ?? string.Empty;
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
    }
}
