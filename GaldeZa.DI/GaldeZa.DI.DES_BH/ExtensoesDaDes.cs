using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES_BH
{
    /// <summary>
    /// Métodos de extensão de strings
    /// </summary>
    public static class ExtensoesDaDes
    {
        /// <summary>
        /// Ajusta o campo para não estar nulo ou vazio.
        /// Caso seu conteúdo seja nulo ou vazio, substituir pelo parâmetro passado, o padrão é -1
        /// </summary>
        public static string TratarCampoNaoPreenchido(this string campo, string vazio = "-1")
        {
            // Only the emptiness test ignores whitespace: a whitespace-only field becomes vazio,
            // while any other value is returned unchanged, spaces included.
            return !string.IsNullOrEmpty(StringExtentions.RemoverTodosOsCaracteresEspacos(campo)) ? campo : vazio;
        }


        /// <summary>
        /// Retorna o código do enum como string
        /// </summary>
        public static string RetornarEnumComoString(this System.Enum valor)
        {
            return $"{valor.To<int>()}";
        }
    }

}
