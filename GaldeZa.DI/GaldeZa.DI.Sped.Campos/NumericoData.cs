namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Data (N 8) no formato ddMMyyyy. Vazia sai vazia, mesmo no campo obrigatório (o C100 da nota cancelada).
    /// </summary>
    public class NumericoData : Campo
    {
        public NumericoData(string name, bool isMandatory = false)
        {
            Name = name;
            IsMandatory = isMandatory;
            Length = 8;
            FormatoData = "ddMMyyyy";
        }

        public override string ToString() => FormatarData(Value, FormatoData, false);
    }

    /// <summary>
    /// Período (N 6) no formato MMyyyy.
    /// </summary>
    public class NumericoPeriodo : NumericoData
    {
        public NumericoPeriodo(string name, bool isMandatory = false) : base(name, isMandatory)
        {
            Length = 6;
            FormatoData = "MMyyyy";
        }
    }

    /// <summary>
    /// Data no formato que o registro informa.
    /// </summary>
    public class NumericoDataComFormatacao : NumericoData
    {
        public NumericoDataComFormatacao(string name, string formatoData, bool isMandatory = false) : base(name, isMandatory)
        {
            FormatoData = formatoData;
            Length = (short)formatoData.Length;
        }
    }
}
