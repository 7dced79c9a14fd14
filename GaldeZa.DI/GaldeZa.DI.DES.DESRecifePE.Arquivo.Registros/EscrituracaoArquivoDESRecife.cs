/*
 * Builds the DES Recife bookkeeping export as a single multi-record text file. GerarArquivo first
 * loads the entity named by the escrituração, because the file name needs its municipal
 * registration. It then fills one list in a fixed order: one type-10 header, one type-20 line per
 * detail, one type-40 line per received service, and one type-90 footer. A FileHelpers
 * MultiRecordEngine registered with those four record types writes the list in that order. The two
 * fields carry the loaded entity from GerarArquivo to the file-name builder, so the name can only
 * be built after the lookup.
 */
using System.Collections.Generic;
using FileHelpers;
using Obberel.DI;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.FonteDeDadosFiscais.DES.DesRecifePE;
using GaldeZa.Ecf.UI;
using GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros
{
    public class EscrituracaoArquivoDESRecife
    {
        /// <summary>
        /// Entity loaded by the current GerarArquivo call. ObterArquivoEscrituracao reads its IM,
        /// so this must be assigned before the file name is built; each call overwrites it.
        /// </summary>
        private Entidade _entidade;
        /// <summary>
        /// Repository resolved again on every GerarArquivo call and used there only for the entity
        /// lookup.
        /// </summary>
        private ITodasAsEntidades _todasAsEntidades;

        /// <summary>
        /// Writes the export and returns caminhoArquivo exactly as received. The full file name
        /// built below stays local to this method.
        /// </summary>
        public string GerarArquivo(string caminhoArquivo, DESRecifeEscrituracao escrituracao)
        {
            // The lookup has to run before ObterArquivoEscrituracao, which dereferences _entidade
            // to read its IM.
            _todasAsEntidades = this.Resolve<ITodasAsEntidades>();
            _entidade = _todasAsEntidades.ObterPorId(escrituracao.EntidadeId);

            // "Recife_Escrituracao" fills the tipo slot, so every name this method produces starts
            // with EXP_DES_Recife_Escrituracao_.
            var nomeArquivo = ObterArquivoEscrituracao(caminhoArquivo, "Recife_Escrituracao");
            // A list of object is used because the engine accepts mixed record types. The order of
            // the Add calls made by the steps below becomes the line order of the file.
            List<object> records = new List<object>();

            // The header goes in first and the footer last. Reordering these four calls reorders
            // the lines in the written file.
            GerarRegistroCabecalho(escrituracao, records);
            GerarRegistroTipo20Detalhe(escrituracao, records);
            GerarRegistroTipo40ServicosRecebidos(escrituracao, records);
            CarregarRodape(escrituracao, records);
            // Nothing reaches the disk until every record is built, so an exception while mapping
            // the escrituração stops before the write.
            GerarArquivo(nomeArquivo, records);

            return caminhoArquivo;
        }

        /// <summary>
        /// A new engine is created for each write. WriteFile picks each record's layout from its
        /// runtime type, so every object in records must be one of the four types registered in
        /// GetEngine.
        /// </summary>
        private void GerarArquivo(string nomeArquivo, List<object> records)
        {
            GetEngine().WriteFile(nomeArquivo, records);
        }

        private void GerarRegistroCabecalho(DESRecifeEscrituracao escrituracao, List<object> records)
        {
            // The identification code is chosen from the NoSimbols form of the document. If that
            // form has 14 characters, the code is 2; if it has 11, the code is 1. Any length up to
            // 11 gives 1.
            int indentificacaoCPFCNPJ = escrituracao.CPFCNPJContribuinte.NoSimbols().Length > 11 ? 2 : 1;

            var cabecalho = new RegistroTipo10Cabecalho
            {
                VersaoArquivo = escrituracao.VersaoArquivo,
                IdentificacaoCPFCNPJContribuinte = indentificacaoCPFCNPJ,
                CPFCNPJContribuinte = escrituracao.CPFCNPJContribuinte.NoSimbols(),
                InscricaoMunicipalContribuinte = escrituracao.InscricaoMunicipalContribuinte,
                DataInicioPeriodoTransferido = escrituracao.DataInicioPeriodoTransferido,
                DataFimPeriodoTransferido = escrituracao.DataFimPeriodoTransferido
            };

            records.Add(cabecalho);
        }

        private void GerarRegistroTipo20Detalhe(DESRecifeEscrituracao escrituracao, List<object> records)
        {
            // Writes one type-20 line per Detalhes entry, in enumeration order; an empty
            // collection adds none. Every value is copied unchanged from the detail.
            foreach (DESRecifeDetalhe item in escrituracao.Detalhes)
            {
                var registro = new RegistroTipo20Detalhe
                {
                    TipoDoRPS = item.TipoDoRPS,
                    SerieDoRPS = item.SerieDoRPS,
                    NumeroDoRPS = item.NumeroDoRPS,
                    DataDeEmissaoDoRPS = item.DataDeEmissaoDoRPS,
                    StatusDoRPS = item.StatusDoRPS,
                    IdentificacaoCpfCnpjTomador = item.IdentificacaoCpfCnpjTomador,
                    CpfCnpjTomador = item.CpfCnpjTomador,
                    InscricaoMunicipalTomador = item.InscricaoMunicipalTomador,
                    InscricaoEstadualTomador = item.InscricaoEstadualTomador,
                    NomeRazaoSocialTomador = item.NomeRazaoSocialTomador,
                    TipoEnderecoTomador = item.TipoEnderecoTomador,
                    EnderecoTomador = item.EnderecoTomador,
                    NumeroEnderecoTomador = item.NumeroEnderecoTomador,
                    ComplementoEnderecoTomador = item.ComplementoEnderecoTomador,
                    BairroDoTomador = item.BairroDoTomador,
                    CidadeDoTomador = item.CidadeDoTomador,
                    UFDoTomador = item.UFDoTomador,
                    CEPDoTomador = item.CEPDoTomador,
                    TelefoneDeContatoDoTomador = item.TelefoneDeContatoDoTomador,
                    EmailDoTomador = item.EmailDoTomador,
                    TipoDeTributacaoDeServicos = item.TipoDeTributacaoDeServicos,
                    CidadeDePrestacaoDoServico = item.CidadeDePrestacaoDoServico,
                    UFDePrestacaoDoServico = item.UFDePrestacaoDoServico,
                    RegimeEspecialDeTributacao = item.RegimeEspecialDeTributacao,
                    OpcaoPeloSimples = item.OpcaoPeloSimples,
                    IncentivoCultural = item.IncentivoCultural,
                    ItemListaServicosLC116_03 = item.ItemListaServicosLC116_03,
                    CNAE = item.CNAE,
                    Aliquota = item.Aliquota,
                    ValorServicos = item.ValorServicos,
                    ValorDeducoes = item.ValorDeducoes,
                    ValorDescontoCondicionado = item.ValorDescontoCondicionado,
                    ValorDescontoIncondicionado = item.ValorDescontoIncondicionado,
                    ValorCOFINS = item.ValorCOFINS,
                    ValorCSLL = item.ValorCSLL,
                    ValorINSS = item.ValorINSS,
                    ValorIRPJ = item.ValorIRPJ,
                    ValorPISPASEP = item.ValorPISPASEP,
                    ValorOutrasRetencoesFederais = item.ValorOutrasRetencoesFederais,
                    ValorISS = item.ValorISS,
                    ISSRetido = item.ISSRetido,
                    DataCompetencia = item.DataCompetencia,
                    CodigoObra = item.CodigoObra,
                    AnotacaoResponsabilidadeTecnica = item.AnotacaoResponsabilidadeTecnica,
                    SerieRPSSubstituido = item.SerieRPSSubstituido,
                    NumeroRPSSubstituido = item.NumeroRPSSubstituido,
                    DiscriminacaoServicos = item.DiscriminacaoServicos
                };

                records.Add(registro);
            }
        }

        private void GerarRegistroTipo40ServicosRecebidos(DESRecifeEscrituracao escrituracao, List<object> records)
        {
            // Runs after all type-20 lines are added, so received services form one block after
            // the details and are never interleaved with them. One type-40 line is written per
            // entry, with values copied unchanged.
            foreach (var item in escrituracao.ServicosRecebidos)
            {
                var registro = new RegistroTipo40ServicosRecebidos
                {
                    TipoDocumento = item.TipoDocumento,
                    SerieDocumento = item.SerieDocumento,
                    NumeroDocumento = item.NumeroDocumento,
                    DataEmissao = item.DataEmissao,
                    StatusDocumento = item.StatusDocumento,
                    IdentificacaoCPFCNPJPrestador = item.IdentificacaoCPFCNPJPrestador,
                    CPFCNPJPrestador = item.CPFCNPJPrestador,
                    InscricaoMunicipalPrestador = item.InscricaoMunicipalPrestador,
                    InscricaoEstadualPrestador = item.InscricaoEstadualPrestador,
                    NomeRazaoSocialPrestador = item.NomeRazaoSocialPrestador,
                    TipoEnderecoPrestador = item.TipoEnderecoPrestador,
                    EnderecoPrestador = item.EnderecoPrestador,
                    NumeroEnderecoPrestador = item.NumeroEnderecoPrestador,
                    ComplementoEnderecoPrestador = item.ComplementoEnderecoPrestador,
                    BairroPrestador = item.BairroPrestador,
                    CidadePrestador = item.CidadePrestador,
                    UFPrestador = item.UFPrestador,
                    CEPPrestador = item.CEPPrestador,
                    TelefoneContatoPrestador = item.TelefoneContatoPrestador,
                    EmailPrestador = item.EmailPrestador,
                    TipoTributacaoServicos = item.TipoTributacaoServicos,
                    OpcaoPeloSimples = item.OpcaoPeloSimples,
                    ItemListaServicosLC116_03 = item.ItemListaServicosLC116_03,
                    CNAE = item.CNAE,
                    Aliquota = item.Aliquota,
                    ValorServicos = item.ValorServicos,
                    ValorDeducoes = item.ValorDeducoes,
                    ValorISS = item.ValorISS,
                    ISSRetido = item.ISSRetido,
                    DataCompetencia = item.DataCompetencia,
                    CodigoObra = item.CodigoObra,
                    AnotacaoResponsabilidadeTecnica = item.AnotacaoResponsabilidadeTecnica,
                    DiscriminacaoServicos = item.DiscriminacaoServicos
                };

                records.Add(registro);
            }
        }

        /// <summary>
        /// The footer totals and NumeroLinhasDetalhe are copied from escrituracao.Rodape, not
        /// summed or counted from the records added above. They match the detail lines only if
        /// whoever filled Rodape computed them from the same data.
        /// </summary>
        private void CarregarRodape(DESRecifeEscrituracao escrituracao, List<object> records)
        {
            var registroTipo90Rodape = new RegistroTipo90Rodape
            {
                ValorTotalDeducoes = escrituracao.Rodape.ValorTotalDeducoes,
                ValorTotalDescontosCondicionados = escrituracao.Rodape.ValorTotalDescontosCondicionados,
                ValorTotalDescontosIncondicionados = escrituracao.Rodape.ValorTotalDescontosIncondicionados,
                ValorTotalServicos = escrituracao.Rodape.ValorTotalServicos,
                NumeroLinhasDetalhe = escrituracao.Rodape.NumeroLinhasDetalhe
            };
            records.Add(registroTipo90Rodape);
        }


        /// <summary>
        /// Only these four types can be written; a record class added to the export must also be
        /// registered here.
        /// </summary>
        private MultiRecordEngine GetEngine()
        {
            return new MultiRecordEngine(
                typeof(RegistroTipo10Cabecalho),
                typeof(RegistroTipo20Detalhe),
                typeof(RegistroTipo40ServicosRecebidos),
                typeof(RegistroTipo90Rodape)
            );
        }

        /// <summary>
        /// Builds caminhoArquivo + \EXP_DES_{tipo}_{IM
        /// digits}_{date}_{hours}h{minutes}m{seconds}s.txt. For example, folder C:\Exp, tipo
        /// Recife_Escrituracao and IM digits 12345 give C:\Exp\EXP_DES_Recife_Escrituracao_12345_
        /// followed by the date and time parts and .txt.
        /// </summary>
        private string ObterArquivoEscrituracao(string caminhoArquivo, string tipo)
        {
            // The server date is read once, so the date part and each time part of the name come
            // from the same instant.
            var serverDate = DataBaseAdapter.GetServerDate();
            // The backslash is a literal inside the verbatim string. If caminhoArquivo already
            // ends with a backslash, the path gets a doubled separator.
            return caminhoArquivo +
                   $@"\EXP_DES_{tipo}_" +
                   $"{_entidade.IM.SomenteNumeros()}_" +
                   $"{serverDate.ToString("dd-MM-yyy")}_" +
                   $"{serverDate.ToString("hh")}h" +
                   $"{serverDate.ToString("mm")}m" +
                   $"{serverDate.ToString("ss")}s" +
                   $".txt";
        }
    }
}
