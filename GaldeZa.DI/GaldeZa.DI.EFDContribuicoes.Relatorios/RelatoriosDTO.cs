namespace GaldeZa.DI.EFDContribuicoes.Relatorios
{
    #region Dados Impressao
    /// <summary>
    /// Data used to print a report: the PDF bytes, the layout path, the file name and the Xml.
    /// </summary>
    public class DadosImpressao
    {
        #region Propriedades
        /// <summary>
        /// Arquivo PDF em bites.
        /// </summary> 
        public byte[] Arquivo { get; set; }
         
        /// <summary>
        /// Caminho do Layout
        /// </summary> 
        public string CaminhoLayout { get; set; }

        /// <summary>
        /// Nome do arqyuivo
        /// </summary> 
        public string NomeArquivo { get; set; }

        public string Xml { get; set; }

        #endregion
    }
    #endregion
}
