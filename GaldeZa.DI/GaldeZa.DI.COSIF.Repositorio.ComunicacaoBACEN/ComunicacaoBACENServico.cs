/*
 * Sends a file to the BACEN STA web service in two steps and tracks each submission in storage. A
 * POST of XML metadata (SHA-256 hash, byte size, file name and document identifier) returns a
 * protocol, and a PUT then uploads the raw bytes under that protocol; ConsultarStatusArquivo later
 * reads the remote state back. Each apuração and record type has one EnvioArquivoBACEN row saved
 * through DBTaxOne, and every outcome appends a HistoricoArquivoBACEN row linked by its Id.
 * StatusId drives the flow: 1 once a protocol is obtained, 99 after any error, otherwise the state
 * code returned by the status query.
 */
using Newtonsoft.Json;
using LinqToDB.Common;
using Obberel.DI;
using RestSharp;
using RestSharp.Serializers;
using GaldeZa.DI.BACEN.Dominio.XSD;
using GaldeZa.DI.COSIF.Dominio;
using GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using TaxOne.Tipos;
using TipoRegistroBacenEnum = GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum;

namespace GaldeZa.DI.COSIF.Repositorio.ComunicacaoBACEN
{
    public class ComunicacaoBACENServico
    {
        /// <summary>
        /// Both base URLs come from app settings and fall back to the literals when a key is
        /// missing. TipoAmbiente 1 picks homologação and any other value picks produção, in all
        /// three request methods.
        /// </summary>
        private string _urlHomologacao = System.Configuration.ConfigurationManager.AppSettings["EnderecoStaBacenHomologacao"] ?? "https://sta-h.bcb.gov.br/staws/arquivos";
        private string _urlProducao = System.Configuration.ConfigurationManager.AppSettings["EnderecoStaBacenProducao"] ?? "https://sta.bcb.gov.br/staws/arquivos";

        /// <summary>
        /// Envia o arquivo para o BACEN.
        /// </summary>
        /// <param name="parametros"></param>
        public void EnviarArquivo(ParametrosDaComunicacaoDoArquivoBACEN parametros)
        {
            // Returns the stored row for this apuração and record type, or a new unsaved object
            // when none exists.
            var envioArquivo = ObterEnvioArquivoBACEN(parametros.Apuracao, parametros.TipoRegistroBacenEnum);

            // An existing protocol is reused only when it is not string.Empty and StatusId is 2 to
            // 98 but not 65. For example, StatusId 3 goes straight to the upload. StatusId 1, 65
            // or 99 requests a new protocol first.
            if (!(envioArquivo.Protocolo != string.Empty && envioArquivo.StatusId is > 1 and < 99 and not 65))
            {
                DefinirProtocoloBACEN(envioArquivo, parametros);

                // DefinirProtocoloBACEN sets 99 on a rejected request or an exception, and the
                // upload is then skipped. An HTTP status it does not handle leaves StatusId
                // unchanged, so the upload still runs with the current protocol.
                if (envioArquivo.StatusId == 99)
                {
                    return;
                }
            }

            EnviarArquivoBACEN(envioArquivo, parametros);
        }

        /// <summary>
        /// Obter o arquivo de envio do BACEN, caso não exista ele cria.
        /// </summary>
        /// <param name="apuracao"></param>
        /// <param name="tipoRegistroCosifEnum"></param>
        /// <returns></returns>
        public EnvioArquivoBACEN ObterEnvioArquivoBACEN(ApuracaoComunicacaoBACEN apuracao, TipoRegistroBacenEnum tipoRegistroCosifEnum)
        {
            var envioArquivoBacen = ObterEnvioArquivoBACENPelaApuracao(apuracao, tipoRegistroCosifEnum);

            if (envioArquivoBacen == null)
            {
                // A new object is returned unsaved.
                // ObterHistoricoEnvioArquivoBACENModeloPorApuracao treats its Id of 0 as "no
                // record".
                return DBTaxOne.CreateObject<EnvioArquivoBACEN>();
            }

            // Rows loaded from storage are flagged Modified, as the class also does before every
            // Update call.
            envioArquivoBacen.StateRecord = eState.Modified;
            return envioArquivoBacen;
        }

        private EnvioArquivoBACEN ObterEnvioArquivoBACENPelaApuracao(ApuracaoComunicacaoBACEN apuracao, TipoRegistroBacenEnum tipoRegistroCosifEnum)
        {
            var envioArquivoBACEN = DBTaxOne.CreateObject<EnvioArquivoBACEN>();

            // Record types whose numeric value is 3 or more are matched on BacenApuracaoId, and
            // lower ones on CosifApuracaoId. This split has to agree with DefinirIdApuracao, which
            // writes 4010/4016 to the Cosif column and 9010/9011/4111 to the Bacen column.
            var query = new TableQuery(envioArquivoBACEN)
            {
                Where =
                {
                    new QueryParam((int) tipoRegistroCosifEnum >= 3 ? envioArquivoBACEN.Collumns[EnvioArquivoBACEN.FieldsName.BacenApuracaoId] :
                                                                      envioArquivoBACEN.Collumns[EnvioArquivoBACEN.FieldsName.CosifApuracaoId], eCondition.Equal, apuracao.ApuracaoId),
                    new QueryParam(envioArquivoBACEN.Collumns[EnvioArquivoBACEN.FieldsName.TipoRegistro], eCondition.Equal, (int) tipoRegistroCosifEnum)
                }
            };

            // Only the first match is used. The result is null when there is no row.
            return envioArquivoBACEN.FillCollection(query).FirstOrDefault();
        }

        /// <summary>
        /// Reads the whole file into memory. A missing path throws, and the calling method's catch
        /// handles it.
        /// </summary>
        private byte[] ObterArquivoEmBytes(string caminhoArquivo)
        {
            return File.ReadAllBytes(caminhoArquivo);
        }

        private void DefinirProtocoloBACEN(EnvioArquivoBACEN envioArquivoBACEN, ParametrosDaComunicacaoDoArquivoBACEN parametrosComunicacao)
        {
            try
            {
                var url = parametrosComunicacao.Apuracao.TipoAmbiente == 1 ? _urlHomologacao : _urlProducao;

                // In-memory bytes take precedence over the file path. Both sources are therefore
                // optional, but at least one must be set.
                var arquivo = parametrosComunicacao.BytesDoArquivo ?? ObterArquivoEmBytes(parametrosComunicacao.CaminhoArquivo);
                // When a path is given, the hash is computed from the file on disk even if
                // BytesDoArquivo is also set and is what gets sent. The bytes are hashed only when
                // there is no path.
                var hash = parametrosComunicacao.CaminhoArquivo.IsNullOrEmpty() ? ObterHashDoArquivo(arquivo) : ObterHashDoArquivo(parametrosComunicacao.CaminhoArquivo);

                var request = new RestRequest(Method.POST) { RequestFormat = DataFormat.Xml, XmlSerializer = new DotNetXmlSerializer() };
                request.AddHeader("content-type", "application/xml");
                // The Basic scheme expects already-encoded credentials, so TokenAutorizacao is
                // appended as it is.
                request.AddHeader("Authorization", "Basic " + parametrosComunicacao.Apuracao.TokenAutorizacao);

                // An explicit name wins. Otherwise the name is taken from the file-name part of
                // the path.
                var nomeDoArquivo = parametrosComunicacao.NomeDoArquivo ?? Path.GetFileName(parametrosComunicacao.CaminhoArquivo);

                // Tamanho is the byte count as a decimal string, so a 2048-byte file gives "2048".
                // Destinatarios and Observacao are sent empty.
                var parametros = new ParametrosBACEN
                {
                    Hash = hash,
                    Destinatarios = null,
                    IdentificadorDocumento = ObterIdentificadorDocumento(parametrosComunicacao.TipoRegistroBacenEnum),
                    NomeArquivo = nomeDoArquivo,
                    Tamanho = arquivo.Length.ToString(),
                    Observacao = null
                };

                request.AddParameter("application/xml; charset=utf-8", parametros.ConvertXSDObjectToString(), ParameterType.RequestBody);

                var client = new RestClient(url);

                var response = client.Post(request);

                // Only these six codes are handled. Any other status, such as 500, writes nothing:
                // no status change and no history row.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                    case HttpStatusCode.Created:
                        DefinirNovoProtocolo(envioArquivoBACEN, parametrosComunicacao.Apuracao, arquivo, parametrosComunicacao.TipoRegistroBacenEnum, response.Content, hash, parametros);
                        break;
                    case HttpStatusCode.BadRequest:
                    case HttpStatusCode.Unauthorized:
                    case HttpStatusCode.Forbidden:
                    case HttpStatusCode.NotFound:
                        // Passing true clears the stored protocol, so the next EnviarArquivo
                        // cannot reuse it.
                        DefinirErroRequisicao(envioArquivoBACEN, parametrosComunicacao.Apuracao, parametrosComunicacao.TipoRegistroBacenEnum, response.Content, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a file read failure, marks the row 99 and saves it
                // before logging, so the history row has an Id to link to.
                envioArquivoBACEN.StatusId = 99;
                DBTaxOne.Save(envioArquivoBACEN);
                AdicionarHistoricoEnvioArquivoBACEN(envioArquivoBACEN, $"Erro ao tentar pegar protocolo BACEN - {ex}", StatusEnvioArquivoBACENEnum.ErroInterno);
            }
        }

        /// <summary>
        /// Maps the record type to the document code sent in the metadata. Types not listed get
        /// string.Empty.
        /// </summary>
        private string ObterIdentificadorDocumento(TipoRegistroBacenEnum tipoRegistroCosifEnum)
        {
            switch (tipoRegistroCosifEnum)
            {
                case TipoRegistroBacenEnum.Registro4010:
                    return "4010";
                case TipoRegistroBacenEnum.Registro4016:
                    return "4016";
                case TipoRegistroBacenEnum.Registro9010:
                    return "AINF9010";
                case TipoRegistroBacenEnum.Registro9011:
                    return "AINF9011";
                case TipoRegistroBacenEnum.Registro4111:
                    return "ACOS111";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Obtem o hash do arquivo.
        /// </summary>
        /// <param name="caminhoArquivo"></param>
        /// <returns></returns>
        private string ObterHashDoArquivo(string caminhoArquivo)
        {
            // Produces the lowercase hex SHA-256 of the file contents, always 64 characters. Each
            // byte becomes two digits, so 0x0A gives "0a".
            var sBuilder = new StringBuilder();

            using (var sha256Hash = SHA256.Create())
            {
                byte[] data = sha256Hash.ComputeHash(ObterArquivoEmBytes(caminhoArquivo));

                for (var i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// Obtem o hash do arquivo.
        /// </summary>
        /// <param name="bytesDoArquivo"></param>
        /// <returns></returns>
        private string ObterHashDoArquivo(byte[] bytesDoArquivo)
        {
            // Same digest and format as the path overload, taken directly from the given bytes.
            var sBuilder = new StringBuilder();

            using (var sha256Hash = SHA256.Create())
            {
                byte[] data = sha256Hash.ComputeHash(bytesDoArquivo);

                for (var i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }
            }

            return sBuilder.ToString();
        }

        private void DefinirNovoProtocolo(EnvioArquivoBACEN envioArquivoBACEN, ApuracaoComunicacaoBACEN apuracao,
                                          byte[] arquivo, TipoRegistroBacenEnum tipoRegistroCosifEnum, string content,
                                          string hash, ParametrosBACEN Parametros)
        {
            // A response that does not parse becomes an empty Resultado. Protocolo is then null,
            // ProtocoloValido is false, but StatusId is still set to 1.
            var protocolo = content.ConvertStringXMLToObject<Resultado>();

            if (protocolo == null)
            {
                protocolo = new Resultado();
            }

            // Writes the apuração Id into the column the lookup query will later filter on for
            // this record type.
            DefinirIdApuracao(envioArquivoBACEN, apuracao, tipoRegistroCosifEnum);

            envioArquivoBACEN.Protocolo = protocolo.Protocolo;
            envioArquivoBACEN.ProtocoloValido = !string.IsNullOrEmpty(protocolo.Protocolo);
            envioArquivoBACEN.Arquivo = arquivo;
            envioArquivoBACEN.TipoRegistro = (int) tipoRegistroCosifEnum;
            envioArquivoBACEN.HashArquivo = hash;
            // StatusId 1 means "protocol obtained". Because EnviarArquivo reuses protocols only
            // above 1, a row left at 1 requests a fresh protocol on its next call.
            envioArquivoBACEN.StatusId = 1;

            // What is stored as the history's ArquivoEnvio is the XmlSerializer assembly name for
            // the ParametrosBACEN type, not the XML that was posted.
            var nomeBacen = System.Xml.Serialization.XmlSerializer.GetXmlSerializerAssemblyName(Parametros.GetType());

            // ASCII encoding replaces any non-ASCII character in the response with '?'.
            var byteArrayContent = ASCIIEncoding.ASCII.GetBytes(content);
            var byteArrayNomeBacen = ASCIIEncoding.ASCII.GetBytes(nomeBacen);

            // The row is saved before the history row is added, because the history row copies
            // envioArquivoBACEN.Id as its link.
            DBTaxOne.Save(envioArquivoBACEN);

            AdicionarHistoricoEnvioArquivoBACEN(envioArquivoBACEN, "Protocolo gerado.", StatusEnvioArquivoBACENEnum.ProtocoloGerado, byteArrayNomeBacen, byteArrayContent);
        }

        /// <summary>
        /// Record types not listed leave both apuração columns untouched.
        /// </summary>
        private void DefinirIdApuracao(EnvioArquivoBACEN envioArquivoBACEN, ApuracaoComunicacaoBACEN apuracao, TipoRegistroBacenEnum tipoRegistroCosifEnum)
        {
            switch (tipoRegistroCosifEnum)
            {
                case TipoRegistroBacenEnum.Registro4010:
                case TipoRegistroBacenEnum.Registro4016:
                    envioArquivoBACEN.CosifApuracaoId = apuracao.ApuracaoId;
                    break;
                case TipoRegistroBacenEnum.Registro9010:
                case TipoRegistroBacenEnum.Registro9011:
                case TipoRegistroBacenEnum.Registro4111:
                    envioArquivoBACEN.BacenApuracaoId = apuracao.ApuracaoId;
                    break;
            }
        }

        /// <summary>
        /// Adicionar registro do historico do envio do arquivo BACEN
        /// </summary>
        /// <param name="envioArquivoBACEN"></param>
        /// <param name="mensagem"></param>
        /// <param name="status"></param>
        /// <param name="arquivoEnvio"></param>
        /// <param name="arquivoRetorno"></param>
        /// <param name="content"></param>
        private void AdicionarHistoricoEnvioArquivoBACEN(EnvioArquivoBACEN envioArquivoBACEN, string mensagem, StatusEnvioArquivoBACENEnum status, byte[] arquivoEnvio = null, byte[] arquivoRetorno = null, string content = "")
        {
            var historicoArquivoBACEN = DBTaxOne.CreateObject<HistoricoArquivoBACEN>();

            historicoArquivoBACEN.EnvioArquivoBACENId = envioArquivoBACEN.Id;
            historicoArquivoBACEN.StatusId = (int) status;
            historicoArquivoBACEN.Mensagem = mensagem;
            // The timestamp comes from the database server.
            // ObterHistoricoEnvioArquivoBACENModeloPorApuracao orders the history by this value.
            historicoArquivoBACEN.DataCriacao = DataBaseAdapter.GetServerDate();

            // Null arrays leave the attachment columns at their default values.
            if(arquivoEnvio != null)
            {
                historicoArquivoBACEN.ArquivoEnvio = arquivoEnvio;
            }
            
            if(arquivoRetorno != null)
            {
                historicoArquivoBACEN.ArquivoRetorno = arquivoRetorno;
            }

            DBTaxOne.Save(historicoArquivoBACEN);
        }

        private void DefinirErroRequisicao(EnvioArquivoBACEN envioArquivoBACEN, ApuracaoComunicacaoBACEN apuracao, TipoRegistroBacenEnum tipoRegistroCosifEnum, string content, bool removerProtocolo = false)
        {
            // The error text is read from the service's XML reply. A reply that does not parse
            // becomes an empty Resultado.
            var protocolo = content.ConvertStringXMLToObject<Resultado>();

            if (protocolo == null)
            {
                protocolo = new Resultado();
            }

            DefinirIdApuracao(envioArquivoBACEN, apuracao, tipoRegistroCosifEnum);

            // Only the protocol request passes true. Upload and status-query errors keep the
            // protocol, so the row can still be queried.
            if (removerProtocolo)
            {
                envioArquivoBACEN.Protocolo = string.Empty;
                envioArquivoBACEN.ProtocoloValido = false;
            }

            envioArquivoBACEN.TipoRegistro = (int) tipoRegistroCosifEnum;
            // StatusId 99 fails EnviarArquivo's reuse test, so the next call requests a new
            // protocol.
            envioArquivoBACEN.StatusId = 99;

            DBTaxOne.Save(envioArquivoBACEN);
            AdicionarHistoricoEnvioArquivoBACEN(envioArquivoBACEN, protocolo.Erro.Descricao, StatusEnvioArquivoBACENEnum.ErroInterno);
        }

        /// <summary>
        /// Envia o arquivo para o BACEN.
        /// </summary>
        /// <param name="envioArquivoBACEN"></param>
        /// <param name="parametros"></param>
        private void EnviarArquivoBACEN(EnvioArquivoBACEN envioArquivoBACEN, ParametrosDaComunicacaoDoArquivoBACEN parametros)
        {
            try
            {
                var url = parametros.Apuracao.TipoAmbiente == 1 ? _urlHomologacao : _urlProducao;

                // Targets the content resource of the stored protocol. For example, protocol "123"
                // gives the base URL followed by "/123/conteudo".
                var fullUrl = $"{url}/{envioArquivoBACEN.Protocolo}/conteudo";

                // The bytes are resolved again with the same precedence as in the protocol
                // request.
                var arquivo = parametros.BytesDoArquivo ?? ObterArquivoEmBytes(parametros.CaminhoArquivo);

                var request = new RestRequest(Method.PUT);
                request.AddHeader("Authorization", "Basic " + parametros.Apuracao.TokenAutorizacao);
                request.AddHeader("Content-Type", "application/octet-stream");

                request.AddParameter("application/octet-stream", arquivo, ParameterType.RequestBody);

                var client = new RestClient(fullUrl);

                var response = client.Put(request);

                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                    case HttpStatusCode.Created:
                        // Success only adds a history row. StatusId stays as it was until
                        // ConsultarStatusArquivo updates it from the service.
                        AdicionarHistoricoEnvioArquivoBACEN(envioArquivoBACEN, "Arquivo Enviado.", StatusEnvioArquivoBACENEnum.ArquivoAceito);
                        break;
                    case HttpStatusCode.BadRequest:
                    case HttpStatusCode.Unauthorized:
                    case HttpStatusCode.Forbidden:
                    case HttpStatusCode.NotFound:
                        // removerProtocolo is left at false here, so the protocol stays on the
                        // row.
                        DefinirErroRequisicao(envioArquivoBACEN, parametros.Apuracao, parametros.TipoRegistroBacenEnum, response.Content);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception marks the row 99, which makes the next EnviarArquivo call request
                // a new protocol.
                envioArquivoBACEN.StatusId = 99;
                AdicionarHistoricoEnvioArquivoBACEN(envioArquivoBACEN, $"Erro ao tentar pegar protocolo BACEN - {ex}", StatusEnvioArquivoBACENEnum.ErroInterno);
                DBTaxOne.Save(envioArquivoBACEN);
            }
        }

        /// <summary>
        /// Consulta o status do arquivo enviado.
        /// </summary>
        /// <param name="envioArquivoBACEN"></param>
        /// <param name="apuracao"></param>
        public void ConsultarStatusArquivo(EnvioArquivoBACEN envioArquivoBACEN, ApuracaoComunicacaoBACEN apuracao)
        {
            try
            {
                var url = apuracao.TipoAmbiente == 1 ? _urlHomologacao : _urlProducao;

                var nivelDetalhe = "BAS";
                // Asks for the basic detail level (BAS) of a query by protocol, using the stored
                // protocol value appended as it is.
                url += "?tipoConsulta=PROT&nivelDetalhe=" + nivelDetalhe + "&protocolos=" + envioArquivoBACEN.Protocolo;

                var request = new RestRequest(Method.GET);
                request.AddHeader("Authorization", "Basic " + apuracao.TokenAutorizacao);
                var client = new RestClient(url);
                var response = client.Get(request);

                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                    case HttpStatusCode.Created:
                        DefinirStatusArquivoPeloRetorno(envioArquivoBACEN, apuracao, response.Content);
                        break;
                    case HttpStatusCode.BadRequest:
                    case HttpStatusCode.Unauthorized:
                    case HttpStatusCode.Forbidden:
                    case HttpStatusCode.NotFound:
                        // The record type is recovered from the stored integer, because this
                        // method receives no enum.
                        DefinirErroRequisicao(envioArquivoBACEN, apuracao, (TipoRegistroBacenEnum) envioArquivoBACEN.TipoRegistro, response.Content);
                        break;
                }
            }
            catch (Exception ex)
            {
                envioArquivoBACEN.StatusId = 99;
                AdicionarHistoricoEnvioArquivoBACEN(envioArquivoBACEN, $"Erro ao tentar pegar protocolo BACEN - {ex}", StatusEnvioArquivoBACENEnum.ErroInterno);
                DBTaxOne.Save(envioArquivoBACEN);
            }
        }

        private void DefinirStatusArquivoPeloRetorno(EnvioArquivoBACEN envioArquivoBACEN, ApuracaoComunicacaoBACEN apuracao, string content)
        {
            // Parses into the basic-result Resultado type, which is a different class from the one
            // used for protocol replies.
            var arquivoBacen = content.ConvertStringXMLToObject<GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN.ResultadoBasicoBACEN.Resultado>();

            if (arquivoBacen == null)
            {
                arquivoBacen = new GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN.ResultadoBasicoBACEN.Resultado();
            }

            // The remote state code is copied straight into StatusId. The same number, cast,
            // becomes the history status, so the two stay aligned.
            envioArquivoBACEN.StatusId = arquivoBacen.Arquivo.EstadoAtual.Codigo;
            envioArquivoBACEN.StateRecord = eState.Modified;
            // This uses Update on the entity itself, unlike the protocol paths, which call
            // DBTaxOne.Save.
            envioArquivoBACEN.Update();

            AdicionarHistoricoEnvioArquivoBACEN(envioArquivoBACEN, arquivoBacen.Arquivo.EstadoAtual.Descricao, (StatusEnvioArquivoBACENEnum) arquivoBacen.Arquivo.EstadoAtual.Codigo);
        }

        /// <summary>
        /// Obter histórico do envio do procotocolo BACEN.
        /// </summary>
        /// <param name="apuracao"></param>
        /// <param name="tipoRegistroCosifEnum"></param>
        /// <returns></returns>
        public List<HistoricoEnvioArquivoBACENModelo> ObterHistoricoEnvioArquivoBACENModeloPorApuracao(ApuracaoComunicacaoBACEN apuracao, TipoRegistroBacenEnum tipoRegistroCosifEnum)
        {
            // Returns one row per history entry, oldest first. Each row repeats the envio's
            // current protocol, hash and status next to that entry's message and attachments.
            var retorno = new List<HistoricoEnvioArquivoBACENModelo>();

            var envioArquivoBACEN = ObterEnvioArquivoBACEN(apuracao, tipoRegistroCosifEnum);
            
            // This runs before the Id check, so it is also called on an unsaved new object.
            envioArquivoBACEN.PreencherLinhas();

            // An Id of 0 means no row exists for this apuração and type, so an empty list is
            // returned.
            if(envioArquivoBACEN.Id == 0)
            {
                return retorno;
            }

            var historicos = envioArquivoBACEN.Historico.OrderBy(c => c.DataCriacao);

            foreach (var historico in historicos)
            {
                var linha = new HistoricoEnvioArquivoBACENModelo
                {
                    EnvioArquivoBACENId = envioArquivoBACEN.Id,

                    TipoRegistro = envioArquivoBACEN.TipoRegistro,
                    Protocolo = envioArquivoBACEN.Protocolo,
                    ProtocoloValido = envioArquivoBACEN.ProtocoloValido,
                    HashArquivo = envioArquivoBACEN.HashArquivo,
                    StatusId = envioArquivoBACEN.StatusId,

                    Mensagem = historico.Mensagem,
                    ArquivoEnvio = historico.ArquivoEnvio,
                    ArquivoRetorno = historico.ArquivoRetorno,
                    DataCriacao = historico.DataCriacao
                };

                retorno.Add(linha);
            }

            return retorno;
        }

        /// <summary>
        /// Remover o protocolo do envio arquivo BACEN.
        /// </summary>
        /// <param name="envioArquivo"></param>
        /// <param name="tipoRegistroCosifEnum"></param>
        public void RemoverProtocoloEnvioArquivoBACEN(EnvioArquivoBACEN envioArquivo, TipoRegistroBacenEnum tipoRegistroCosifEnum)
        {
            // Returns without any change for unsaved rows, or when the protocol equals
            // string.Empty.
            if(envioArquivo.Id == 0)
            {
                return;
            }

            if(envioArquivo.Protocolo == string.Empty)
            {
                return;
            }

            // The message is built before the protocol is cleared, so the removed value is kept in
            // the history.
            var erro = $"Removido protocolo manualmente - Protocolo - {envioArquivo.Protocolo}";

            envioArquivo.Protocolo = string.Empty;
            envioArquivo.ProtocoloValido = false;
            // StatusId 0 fails EnviarArquivo's reuse test, so the next send requests a new
            // protocol.
            envioArquivo.StatusId = 0;
            envioArquivo.StateRecord = eState.Modified;
            envioArquivo.Update();

            AdicionarHistoricoEnvioArquivoBACEN(envioArquivo, erro, StatusEnvioArquivoBACENEnum.Nenhum);
        }

        /// <summary>
        /// Obtêm os arquivos já enviados para o Bacen para apuração corrente.
        /// </summary>
        /// <param name="bacenApuracaoId"></param>
        /// <returns></returns>
        public List<EnvioArquivoBACEN> ObterEnviosArquivosBacenPor(int bacenApuracaoId, int tipoRegistro)
        {
            // Always filters on BacenApuracaoId, whatever tipoRegistro is, and returns every
            // match.
            var envioArquivoBACEN = DBTaxOne.CreateObject<EnvioArquivoBACEN>();

            var query = new TableQuery(envioArquivoBACEN)
            {
                Where =
                {
                    new QueryParam(envioArquivoBACEN.Collumns[EnvioArquivoBACEN.FieldsName.BacenApuracaoId], eCondition.Equal, bacenApuracaoId),
                    new QueryParam(envioArquivoBACEN.Collumns[EnvioArquivoBACEN.FieldsName.TipoRegistro], eCondition.Equal, tipoRegistro)
                }
            };

            return envioArquivoBACEN.FillCollection(query).ToList();
        }
    }
}
