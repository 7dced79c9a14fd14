using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    /// <summary>Valor da DIRF: sem separador decimal nem zeros à esquerda; vazio quando zero ou não informado.</summary>
    public class NumericoRegistroDirf : Campo
    {
        public NumericoRegistroDirf(string name, short length, bool isMandatory = false, bool isFixed = false, short scale = 2)
        {
            Name = name;
            Length = length;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        public override string ToString()
        {
            var valor = IsEmpty ? 0m : ToDecimal(Value);

            return valor == 0m ? string.Empty : FormatarNumero(valor, Scale).Replace(",", string.Empty);
        }
    }

    /// <summary>Data da DIRF (yyyyMMdd); vazia quando não informada.</summary>
    public class NumericoDataDirf : Campo
    {
        public NumericoDataDirf(string name, bool isMandatory = false)
        {
            Name = name;
            IsMandatory = isMandatory;
            FormatoData = "yyyyMMdd";
            Length = 8;
        }

        public override string ToString() => FormatarData(Value, FormatoData, false);
    }
}
