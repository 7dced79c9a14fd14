/*
 * Carries what is needed to send one report file to BACEN: the apuração data, a path, the registro
 * type, the file bytes and a file name. The constructor sets all five values, and each Set method
 * later replaces exactly one of them, because the properties have private setters. No value is
 * checked, so nulls and an empty byte array are stored as given.
 */
using GaldeZa.DI.COSIF.Dominio;

namespace GaldeZa.DI.COSIF.Repositorio.ComunicacaoBACEN
{
    /// <summary>
    /// Parametros necessários antes do envio para o Bacen
    /// </summary>
    public class ParametrosDaComunicacaoDoArquivoBACEN
    {
        /// <summary>
        /// Arguments map one-to-one onto the properties of the same name, in the order they are
        /// listed.
        /// </summary>
        public ParametrosDaComunicacaoDoArquivoBACEN(ApuracaoComunicacaoBACEN apuracao, string caminhoArquivo, TipoRegistroBacenEnum tipoRegistroBacenEnum, byte[] bytesDoArquivo, string nomeDoArquivo)
        {
            this.Apuracao = apuracao;
            CaminhoArquivo = caminhoArquivo;
            TipoRegistroBacenEnum = tipoRegistroBacenEnum;
            BytesDoArquivo = bytesDoArquivo;
            NomeDoArquivo = nomeDoArquivo;
        }

        public ApuracaoComunicacaoBACEN Apuracao { get; private set; }
        public string CaminhoArquivo { get; private set; }
        public TipoRegistroBacenEnum TipoRegistroBacenEnum { get; private set; }

        /// <summary>
        /// O Array de bytes do arquivo do relatorio
        /// </summary>
        public byte[] BytesDoArquivo { get; private set; }

        /// <summary>
        /// O nome do arquivo
        /// </summary>
        public string NomeDoArquivo { get; private set; }

        public void SetApuracao(ApuracaoComunicacaoBACEN apuracao)
        {
            this.Apuracao = apuracao;
        }

        public void SetCaminhoArquivo(string caminhoArquivo)
        {
            CaminhoArquivo = caminhoArquivo;
        }

        public void SetTipoRegistroBacenEnum(TipoRegistroBacenEnum tipoRegistroBacenEnum)
        {
            TipoRegistroBacenEnum = tipoRegistroBacenEnum;
        }

        public void SetBytesDoArquivo(byte[] bytesDoArquivo)
        {
            BytesDoArquivo = bytesDoArquivo;
        }

        public void SetNomeDoArquivo(string nomeDoArquivo)
        {
            NomeDoArquivo = nomeDoArquivo;
        }
    }
}
