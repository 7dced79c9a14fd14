namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>Hora (N 6) no formato HHmmss. Vazia sai vazia, ou com zeros quando o campo é obrigatório.</summary>
    public class NumericoHora : NumericoDataComFormatacao
    {
        public NumericoHora(string name, bool isMandatory = false) : base(name, "HHmmss", isMandatory)
        {
        }
    }
}
