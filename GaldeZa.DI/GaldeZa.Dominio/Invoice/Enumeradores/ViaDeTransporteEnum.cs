namespace GaldeZa.Dominio.Invoice.Enumeradores
{
    /// <summary>
    /// Via de transporte internacional da importação (tpViaTransp da NF-e): Movimento.ViaTransporte.
    /// </summary>
    public enum ViaDeTransporteEnum
    {
        /// <summary>Aérea.</summary>
        Aerea = 4
    }
}
