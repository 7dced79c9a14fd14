namespace GaldeZa.Dominio.Invoice.Enumeradores
{
    /// <summary>
    /// Se a importação veio por DIRE (Declaração de Importação de Remessa Expressa): Movimento.PossuiDire.
    /// </summary>
    public enum TipoDireEnum
    {
        /// <summary>Importação sem DIRE.</summary>
        Nenhum = 0
    }
}
