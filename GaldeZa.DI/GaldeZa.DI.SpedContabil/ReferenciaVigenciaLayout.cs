using FileHelpers;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Layout das linhas do arquivo de importação do Plano de Conta Referencial
    /// </summary>
    [DelimitedRecord("\t")]
    public class ReferenciaVigenciaLayout
    {
        /// <summary>
        /// Codigo
        /// </summary>
        public string Codigo = "Codigo";
        /// <summary>
        /// Nome
        /// </summary>
        public string Nome = "Nome";
        /// <summary>
        /// Referencia
        /// </summary>
        public string Referencia = "Referencia";
    }
}
