using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.GIA.GiaRS.Campos
{
    /// <summary>Texto da GIA/RS: posicional, completado com espaços à direita até o tamanho.</summary>
    public class AlphaGiaRS : Alpha
    {
        public AlphaGiaRS(string name, short length, bool isFixed = true, bool isMandatory = false, string value = null)
            : base(name, length, isFixed, isMandatory, value)
        {
        }

        public override string ToString() => base.ToString().PadRight(Length);
    }

    /// <summary>Valor da GIA/RS: zeros à esquerda, decimais sem separador.</summary>
    public class NumericoGiaRS : NumericoZeroEsquerda
    {
        public NumericoGiaRS(string name, short length, bool isMandatory = true, bool isFixed = true, short scale = 0)
            : base(name, length, isMandatory, isFixed, scale)
        {
        }
    }

    /// <summary>Código numérico da GIA/RS (inscrição, CFOP...): zeros à esquerda, só zeros quando vazio.</summary>
    public class NumericoCodigoIdentificacaoGiaRS : NumericoCodigoIdentificacao
    {
        public NumericoCodigoIdentificacaoGiaRS(string name, short length, bool isMandatory = true)
            : base(name, length, isMandatory)
        {
        }

        public override string ToString() => IsEmpty ? new string('0', Length) : base.ToString();
    }

    /// <summary>Data da GIA/RS (ddMMyyyy), com zeros quando vazia.</summary>
    public class NumericoDataGiaRS : Campo
    {
        public NumericoDataGiaRS(string name, bool isMandatory = true) : this(name, isMandatory, "ddMMyyyy")
        {
        }

        protected NumericoDataGiaRS(string name, bool isMandatory, string formatoData)
        {
            Name = name;
            IsMandatory = isMandatory;
            FormatoData = formatoData;
            Length = (short)formatoData.Length;
        }

        public override string ToString() => FormatarData(Value, FormatoData, true);
    }

    /// <summary>Dia (dd) de uma data da GIA/RS.</summary>
    public class NumericoDiaGiaRS : NumericoDataGiaRS
    {
        public NumericoDiaGiaRS(string name, bool isMandatory = true) : base(name, isMandatory, "dd")
        {
        }
    }

    /// <summary>Mês e ano (MMyyyy) de referência da GIA/RS.</summary>
    public class NumericoAnoGiaRS : NumericoDataGiaRS
    {
        public NumericoAnoGiaRS(string name, bool isMandatory = true) : base(name, isMandatory, "MMyyyy")
        {
        }
    }

    /// <summary>Período (MMyyyy) da GIA/RS.</summary>
    public class NumericoPeriodoGiaRS : NumericoDataGiaRS
    {
        public NumericoPeriodoGiaRS(string name, bool isMandatory = true) : base(name, isMandatory, "MMyyyy")
        {
        }
    }
}
