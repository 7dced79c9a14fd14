namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>Texto complementar de ajustes da apuração que vira uma informação complementar (registro 0460); dois com o mesmo texto são o mesmo.</summary>
    public class ComplementoAjuste
    {
        public ComplementoAjuste(string complemento)
        {
            Complemento = complemento;
        }

        public string Complemento { get; }

        public override bool Equals(object obj) => obj is ComplementoAjuste outro && string.Equals(Complemento, outro.Complemento);

        public override int GetHashCode() => Complemento?.GetHashCode() ?? 0;
    }
}
