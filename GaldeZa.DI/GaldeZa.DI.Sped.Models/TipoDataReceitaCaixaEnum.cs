namespace GaldeZa.DI.Sped.Models
{
    /// <summary>Tipo da Data na Receita de Caixa CreateDate ou DATA DOCUMENTO</summary>
    public enum TipoDataReceitaCaixaEnum
    {
        /// <summary>CreateDate</summary>
        DataCriacao,

        /// <summary>DATA DOCUMENTO</summary>
        DataDocumento
    }
}
