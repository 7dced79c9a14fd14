/*
 * Describes the JSON manifest of published update packages. ManifestoDeAtualizacao holds the
 * generation time and the list under "hotfixes", and each entry is a PacoteDeAtualizacao whose
 * fields map one to one through Newtonsoft.Json property names. Two read-only properties derive
 * display values from the deserialized text and size.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Um pacote de atualização publicado para os clientes (item de `hotfixes` no manifesto).
    /// </summary>
    public class PacoteDeAtualizacao
    {
        [JsonProperty("produto")]
        public string Produto { get; set; }

        [JsonProperty("componente")]
        public string Componente { get; set; }

        [JsonProperty("versaoBase")]
        public string VersaoBase { get; set; }

        [JsonProperty("versao")]
        public string Versao { get; set; }

        [JsonProperty("arquivo")]
        public string Arquivo { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("sha256")]
        public string Sha256 { get; set; }

        [JsonProperty("tamanho")]
        public long Tamanho { get; set; }

        [JsonProperty("publicadoEm")]
        public DateTime PublicadoEm { get; set; }

        [JsonProperty("exigeReinstalacaoDoServico")]
        public bool ExigeReinstalacaoDoServico { get; set; }

        [JsonProperty("notas")]
        public string Notas { get; set; }

        [JsonProperty("arquivos")]
        public List<string> Arquivos { get; set; }

        /// <summary>
        /// Maps the free-text Componente to the enum by a case-insensitive match on exactly
        /// "Servico", "AddOn" or "ProvedorExterno". Null, empty or any other spelling gives Nenhum.
        /// </summary>
        public ComponenteAtualizacaoEnum ComponenteEnum
        {
            get
            {
                if (string.Equals(Componente, "Servico", StringComparison.OrdinalIgnoreCase))
                    return ComponenteAtualizacaoEnum.Servico;

                if (string.Equals(Componente, "AddOn", StringComparison.OrdinalIgnoreCase))
                    return ComponenteAtualizacaoEnum.AddOn;

                if (string.Equals(Componente, "ProvedorExterno", StringComparison.OrdinalIgnoreCase))
                    return ComponenteAtualizacaoEnum.ProvedorExterno;

                return ComponenteAtualizacaoEnum.Nenhum;
            }
        }

        /// <summary>Tamanho amigável, em MB ou KB.</summary>
        public string TamanhoFormatado
        {
            get
            {
                // A size of zero or less shows nothing; a size absent from the JSON stays 0.
                if (Tamanho <= 0)
                    return string.Empty;

                double mb = Tamanho / 1024.0 / 1024.0;

                // Uses binary units, with separators from the current culture. For example,
                // 1,572,864 bytes is 1.5 MB. 512,000 bytes is about 0.49 MB, which is below 1, so
                // it shows as 500 KB.
                return mb >= 1.0 ? $"{mb:N1} MB" : $"{Tamanho / 1024.0:N0} KB";
            }
        }
    }

    /// <summary>Manifesto JSON publicado junto com os arquivos do update.</summary>
    public class ManifestoDeAtualizacao
    {
        [JsonProperty("geradoEm")]
        public DateTime GeradoEm { get; set; }

        [JsonProperty("hotfixes")]
        public List<PacoteDeAtualizacao> Hotfixes { get; set; }
    }
}
