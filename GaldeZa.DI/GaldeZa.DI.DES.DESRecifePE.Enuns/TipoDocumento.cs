namespace GaldeZa.DI.DES.DESRecifePE.Enuns
{
    /// <summary>
    /// Tipos de Documentos Abatíveis preenchidos no campo 30 do Registro C100
    /// </summary>
    public enum TipoDocumento
    {
        /// <summary>
        /// 1 – Nota Fiscal
        /// </summary>
        NotaFiscal = 1,
        /// <summary>
        /// 2 – Bilhete de Ingresso
        /// </summary>
        BilhteIngresso = 2,
        /// <summary>
        /// 3 – Recibo
        /// </summary>
        Recibo = 3,
        /// <summary>
        /// 4 – Outro
        /// </summary>
        Outro = 4
    }
}
