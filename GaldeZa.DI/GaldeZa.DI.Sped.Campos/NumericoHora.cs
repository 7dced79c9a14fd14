namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>Hora (N 6) no formato HHmmss. Vazia sai vazia, mesmo no campo obrigatório.</summary>
    public class NumericoHora : NumericoDataComFormatacao
    {
        public NumericoHora(string name, bool isMandatory = false) : base(name, "HHmmss", isMandatory)
        {
        }
    }
}
