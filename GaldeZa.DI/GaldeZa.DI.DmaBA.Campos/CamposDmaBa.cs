using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DmaBA.Campos
{
    /// <summary>Texto da DMA-BA: posicional, completado com espaços à direita até o tamanho.</summary>
    public class AlphaDmaBa : Alpha
    {
        public AlphaDmaBa(string name, short length, bool isFixed = true, bool isMandatory = false, string value = null)
            : base(name, length, isFixed, isMandatory, value)
        {
        }

        public override string ToString() => base.ToString().PadRight(Length);
    }

    /// <summary>Código numérico da DMA-BA: zeros à esquerda até o tamanho, só zeros quando vazio.</summary>
    public class NumericoCodigoIdentificacaoDmaBa : NumericoCodigoIdentificacao
    {
        public NumericoCodigoIdentificacaoDmaBa(string name, short length, bool isMandatory = true)
            : base(name, length, isMandatory)
        {
        }

        public override string ToString() => IsEmpty ? new string('0', Length) : base.ToString();
    }

    /// <summary>Valor da DMA-BA: zeros à esquerda, decimais sem separador.</summary>
    public class NumericoDmaBa : Sped.Campos.NumericoZeroEsquerda
    {
        public NumericoDmaBa(string name, short length, bool isMandatory = true, bool isFixed = true, short scale = 0)
            : base(name, length, isMandatory, isFixed, scale)
        {
        }
    }

    /// <summary>O número com zeros à esquerda de GaldeZa.DI.Sped.Campos, no namespace que os registros da DMA-BA abrem.</summary>
    public class NumericoZeroEsquerda : Sped.Campos.NumericoZeroEsquerda
    {
        public NumericoZeroEsquerda(string name, short length, bool isMandatory = true, bool isFixed = true, short scale = 0, bool semSeparadorDecimal = true)
            : base(name, length, isMandatory, isFixed, scale, semSeparadorDecimal)
        {
        }
    }

    /// <summary>Data da DMA-BA no formato informado (ddMMyyyy se nenhum), com zeros quando vazia.</summary>
    public class NumericoDataDmaBa : Campo
    {
        public NumericoDataDmaBa(string name, bool isMandatory = true, string formatoData = "ddMMyyyy")
        {
            Name = name;
            IsMandatory = isMandatory;
            FormatoData = formatoData;
            Length = (short)formatoData.Length;
        }

        public override string ToString() => FormatarData(Value, FormatoData, true);
    }
}
