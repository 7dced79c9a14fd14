namespace GaldeZa.DI.Lei_5005_DF
{
    /// <summary>
    /// Valores do cálculo do estorno da Lei 5.005 do DF que o encerramento guarda no ajuste gerado: vendas internas
    /// (VIVInt), vendas totais tributadas (VTB), base das entradas, base reduzida (BCO) e valor contábil das vendas (VCV).
    /// </summary>
    public class CalculoApuracaoLei5005DF
    {
        public decimal VIVInt { get; set; }
        public decimal VTB { get; set; }
        public decimal BaseEntradas { get; set; }
        public decimal BCO { get; set; }
        public decimal VCV { get; set; }
    }
}
